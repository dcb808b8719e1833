/*
 * Builds the standard marker search actions for one measurement. It creates an ImmediateAction for
 * each search and registers it in the DataDictionary under a fixed name. Each action is then bound
 * to a SCPI command under :CALCulate:<scpiName>:MARKer and wired to a method of the peak search
 * handler. InitializeFactory runs these as three virtual steps in a fixed order, so an action
 * exists before it gets a command or a callback. The helpers quietly skip a null action, so
 * changing the order would leave actions without commands instead of throwing. Subclasses override
 * the steps and call base first.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class CommonMarkerActionFactory : StateFactoryBase
    {
        #region Private fields

        /// <summary>
        /// SCPI node name inserted after :CALCulate:, used when SetupScpiCommands is called.
        /// </summary>
        private readonly string _name;
        private readonly PeakSearchHandlerBase _wcdmaCdpWcdmaPeakHandler;
        private readonly Action _markerAllOffHandler;
        /// <summary>
        /// Set in AddImmediateActions and null until it runs. The command and callback steps depend
        /// on these fields.
        /// </summary>
        private ImmediateAction _markerMax;
        private ImmediateAction _markerMin;
        private ImmediateAction _markerNext;
        private ImmediateAction _markerNextHigher;
        private ImmediateAction _markerNextLeft;
        private ImmediateAction _markerNextLower;
        private ImmediateAction _markerNextRight;
        private ImmediateAction _markerPeakToPeak;
        private ImmediateAction _markerAllOff;

        #endregion

        #region Constructors

        /// <summary>
        /// The base factory name is always "CommonMarkerActionFactory", whatever the scpiName is.
        /// markerAllOffHandler is optional.
        /// </summary>
        public CommonMarkerActionFactory(string scpiName, PeakSearchHandlerBase wcdmaCdpWcdmaPeakHandler, Action markerAllOffHandler = null)
            : base("CommonMarkerActionFactory")
        {
            _name = scpiName;
            _wcdmaCdpWcdmaPeakHandler = wcdmaCdpWcdmaPeakHandler;
            _markerAllOffHandler = markerAllOffHandler;
        }

        #endregion

        #region Protected methods

        protected override void InitializeFactory()
        {
            base.InitializeFactory();
            // Order matters: actions, then commands, then callbacks, each reading the fields set
            // by the step before.
            AddImmediateActions();
            SetupScpiCommands(_name);
            ConnectActions();
        }

        protected virtual void AddImmediateActions()
        {
            // The search actions are arrays (IsArray = true), matching the <12> marker placeholder
            // in their commands.
            _markerMax = new ImmediateAction { IsArray = true };
            DataDictionary.Add("PeakSearchAction", _markerMax);

            _markerMin = new ImmediateAction { IsArray = true };
            DataDictionary.Add("MinSearchAction", _markerMin);

            _markerNext = new ImmediateAction { IsArray = true };
            DataDictionary.Add("NextPeakAction", _markerNext);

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

            // All off is the only non-array action, and its command uses MARKer<> instead of
            // MARKer<12>.
            _markerAllOff = new ImmediateAction { IsArray = false };
            DataDictionary.Add("AllOffAction", _markerAllOff);
        }

        protected virtual void SetupScpiCommands(string measNode)
        {
            // Example: with measNode "CDPower" the peak search command is
            // ":CALCulate:CDPower:MARKer<12>:MAXimum".
            string markerStr = ":CALCulate:" + measNode + ":MARKer<12>";

            AddImmdiateCommand(_markerMax, markerStr + ":MAXimum");
            AddImmdiateCommand(_markerMin, markerStr + ":MINimum");
            AddImmdiateCommand(_markerNext, markerStr + ":MAXimum:NEXT");
            AddImmdiateCommand(_markerNextLower, markerStr + ":MAXimum:LOWer");
            AddImmdiateCommand(_markerNextHigher, markerStr + ":MAXimum:HIGHer");
            AddImmdiateCommand(_markerNextLeft, markerStr + ":MAXimum:LEFT");
            AddImmdiateCommand(_markerNextRight, markerStr + ":MAXimum:RIGHt");
            AddImmdiateCommand(_markerPeakToPeak, markerStr + ":PTPeak");
            // The all-off command is built separately from markerStr because its placeholder
            // differs.
            AddImmdiateCommand(_markerAllOff, ":CALCulate:" + measNode + ":MARKer<>:AOFF");
        }

        /// <summary>
        /// Skips a null action, so an overriding AddImmediateActions that leaves a field unset does
        /// not fail here.
        /// </summary>
        protected void AddImmdiateCommand(ImmediateAction action, string command)
        {
            if (action != null)
            {
                _scpiExtender.SetImmediateActionCommand(action, command);
            }
        }

        protected virtual void ConnectActions()
        {
            ConnectMarkerCallback(_markerMax, _wcdmaCdpWcdmaPeakHandler.SearchMax);
            ConnectMarkerCallback(_markerMin, _wcdmaCdpWcdmaPeakHandler.SearchMin);
            ConnectMarkerCallback(_markerNext, _wcdmaCdpWcdmaPeakHandler.SearchNextLower);
            ConnectMarkerCallback(_markerNextLower, _wcdmaCdpWcdmaPeakHandler.SearchNextLower);
            ConnectMarkerCallback(_markerNextHigher, _wcdmaCdpWcdmaPeakHandler.SearchNextHigher);
            ConnectMarkerCallback(_markerNextRight, _wcdmaCdpWcdmaPeakHandler.SearchNextRight);
            ConnectMarkerCallback(_markerNextLeft, _wcdmaCdpWcdmaPeakHandler.SearchNextLeft);
            ConnectMarkerCallback(_markerPeakToPeak, _wcdmaCdpWcdmaPeakHandler.SearchPeakToPeak);
            // When no markerAllOffHandler was given it stays null, so the all-off action gets no
            // callback.
            ConnectMarkerCallback(_markerAllOff, _markerAllOffHandler);
        }

        /// <summary>
        /// Overload for marker-indexed callbacks (Action&lt;int&gt;). The type of the method group
        /// passed in decides which overload is used.
        /// </summary>
        protected void ConnectMarkerCallback(ImmediateAction action, Action<int> callback)
        {
            if (action != null && callback != null)
            {
                action.CallbackDelegate = callback;
            }
        }

        /// <summary>
        /// Overload for callbacks with no parameters, such as the all-off handler. An action keeps
        /// its existing callback when either argument is null.
        /// </summary>
        protected void ConnectMarkerCallback(ImmediateAction action, Action callback)
        {
            if (action != null && callback != null)
            {
                action.CallbackDelegate = callback;
            }
        }

        #endregion
    }
}
