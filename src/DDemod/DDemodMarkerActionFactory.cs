/*
 * Builds the marker search actions for one measurement and wires each of them to a SCPI command
 * and to a handler. It makes seven array actions (maximum, minimum, next lower, next higher, next
 * left, next right and peak-to-peak) and one non-array all-off action. Each action is registered
 * in the DataDictionary under a fixed key. InitializeFactory runs the steps in a fixed order:
 * create and register the actions, give them SCPI commands, then attach callbacks. The search
 * actions call methods of the supplied peak search handler. The all-off action calls an optional
 * plain Action.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.DDemod
{
    public class DDemodMarkerActionFactory : StateFactoryBase
    {
        /// <summary>
        /// The SCPI node name that is placed after ":CALCulate:" in every command built by
        /// SetupScpiCommands.
        /// </summary>
        private readonly string _name;
        private readonly PeakSearchHandlerBase _peakSearchHandler;
        /// <summary>
        /// May be null. In that case the all-off action is still created and given a command, but
        /// no callback is attached here.
        /// </summary>
        private readonly Action _markerAllOffHandler;

        private ImmediateAction _markerMax, _markerMin, _markerNextHigher, _markerNextLeft, _markerNextLower,
            _markerNextRight, _markerPeakToPeak, _markerAllOff;

        /// <summary>
        /// The peak search handler must be non-null, because ConnectActions reads its methods
        /// directly with no null check.
        /// </summary>
        public DDemodMarkerActionFactory(string scpiName, PeakSearchHandlerBase peakSearchHandler, Action markerAllOffHandler = null)
            : base("DDemodMarkerActionFactory")
        {
            _name = scpiName;
            _peakSearchHandler = peakSearchHandler;
            _markerAllOffHandler = markerAllOffHandler;
        }

        protected override void InitializeFactory()
        {
            base.InitializeFactory();

            // The order matters here. The two later steps read the action fields, so they would
            // find nulls if the actions were not created first.
            AddImmediateActions();
            SetupScpiCommands(_name);
            ConnectActions();
        }

        protected virtual void AddImmediateActions()
        {
            _markerMax = new ImmediateAction { IsArray = true };
            DataDictionary.Add("PeakSearchAction", _markerMax);
            _markerMin = new ImmediateAction { IsArray = true };
            DataDictionary.Add("MinSearchAction", _markerMin);
            _markerNextLower = new ImmediateAction { IsArray = true };
            DataDictionary.Add("NextLower", _markerNextLower);
            _markerNextHigher = new ImmediateAction { IsArray = true };
            DataDictionary.Add("NextHigher", _markerNextHigher);
            _markerNextLeft = new ImmediateAction { IsArray = true };
            DataDictionary.Add("NextPeakLeftAction", _markerNextLeft);
            _markerNextRight = new ImmediateAction { IsArray = true };
            DataDictionary.Add("NextPeakRightAction", _markerNextRight);
            _markerPeakToPeak = new ImmediateAction { IsArray = true };
            DataDictionary.Add("PeakToPeakAction", _markerPeakToPeak);
            _markerAllOff = new ImmediateAction { IsArray = false };
            DataDictionary.Add("AllOffAction", _markerAllOff);
        }

        protected virtual void SetupScpiCommands(string measNode)
        {
            // For example, a node of "DDEMod" gives ":CALCulate:DDEMod:MARKer<12>:MAXimum" for the
            // peak search action.
            string prefix = ":CALCulate:" + measNode + ":MARKer<12>";
            AddImmdiateCommand(_markerMax, prefix + ":MAXimum");
            AddImmdiateCommand(_markerMin, prefix + ":MINimum");
            AddImmdiateCommand(_markerNextLower, prefix + ":MAXimum:NEXT");
            AddImmdiateCommand(_markerNextHigher, prefix + ":MAXimum:PREVious");
            AddImmdiateCommand(_markerNextLeft, prefix + ":MAXimum:LEFT");
            AddImmdiateCommand(_markerNextRight, prefix + ":MAXimum:RIGHt");
            AddImmdiateCommand(_markerPeakToPeak, prefix + ":PTPeak");
            // The all-off command uses a different MARKer pattern from the array actions above,
            // and it has no search suffix.
            AddImmdiateCommand(_markerAllOff, ":CALCulate:" + measNode + ":MARKer<>:AOFF");
        }

        protected void AddImmdiateCommand(ImmediateAction action, string command)
        {
            // The null check lets an override of AddImmediateActions leave out an action without
            // breaking this step.
            if (action != null)
            {
                _scpiExtender.SetImmediateActionCommand(action, command);
            }
        }

        protected virtual void ConnectActions()
        {
            ConnectMarkerCallback(_markerMax, _peakSearchHandler.SearchMax);
            ConnectMarkerCallback(_markerMin, _peakSearchHandler.SearchMin);
            ConnectMarkerCallback(_markerNextLower, _peakSearchHandler.SearchNextLower);
            ConnectMarkerCallback(_markerNextHigher, _peakSearchHandler.SearchNextHigher);
            ConnectMarkerCallback(_markerNextRight, _peakSearchHandler.SearchNextRight);
            ConnectMarkerCallback(_markerNextLeft, _peakSearchHandler.SearchNextLeft);
            ConnectMarkerCallback(_markerPeakToPeak, _peakSearchHandler.SearchPeakToPeak);
            ConnectMarkerCallback(_markerAllOff, _markerAllOffHandler);
        }

        /// <summary>
        /// This overload takes callbacks with an int argument and is used for the array search
        /// actions. A null action or null callback leaves the action unchanged.
        /// </summary>
        protected void ConnectMarkerCallback(ImmediateAction action, Action<int> callback)
        {
            if (action != null && callback != null)
            {
                action.CallbackDelegate = callback;
            }
        }

        /// <summary>
        /// This parameterless overload serves the all-off action. If the handler given to the
        /// constructor was null, the action keeps whatever callback it already had.
        /// </summary>
        protected void ConnectMarkerCallback(ImmediateAction action, Action callback)
        {
            if (action != null && callback != null)
            {
                action.CallbackDelegate = callback;
            }
        }

    }
}
