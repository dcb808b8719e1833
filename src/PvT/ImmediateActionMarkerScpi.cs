/*
 * Builds the marker all-off, maximum and optional minimum immediate actions around a
 * MarkerDataHandler and registers them as SCPI commands under CALCulate nodes. The constructor
 * runs first: it creates the actions, and in the touch UI it also publishes two of them and the
 * handler through the data and interface dictionaries. CreateScpi then attaches the same action
 * objects to each node it is given.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements.PvT
{
    internal class ImmediateActionMarkerScpi
    {
        /// <summary>
        /// This value is placed inside the angle brackets of the MAXimum and MINimum command
        /// strings.
        /// </summary>
        private readonly int _markerNum;
        private readonly ScpiExtender _scpiExtender;
        private readonly ImmediateAction _markerAllOff;
        private readonly ImmediateAction _markerMax;
        private readonly ImmediateAction _markerMin;


        public ImmediateActionMarkerScpi(bool isMinSupported, MarkerDataHandler markerHandler, IDataDictionary datadictionary, Dictionary<System.Type, object> interfaceDictionary, ScpiExtender scpiExtender)
        {
            _markerNum = 12;
            _scpiExtender = scpiExtender;

            _markerAllOff = new ImmediateAction
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                IsArray = false,
                CallbackDelegate = new System.Action(markerHandler.MarkerAllOff)
            };

            _markerMax = new ImmediateAction
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                IsArray = true,
                CallbackDelegate = new System.Action<int>(markerHandler.MarkerMax)
            };

            // Touch UI only. Dictionary.Add throws if ICommonMarkerDataHandler is already a key,
            // so a given interface dictionary can take this registration only once.
            if (EnumUtils.IsTouchUI)
            {
                // Touch specific - Data Dictionary entries
                datadictionary.Add("AllOffAction", _markerAllOff);
                datadictionary.Add("PeakSearchAction", _markerMax);
                interfaceDictionary.Add(typeof(ICommonMarkerDataHandler),
                                        markerHandler);
            }

            // Stays null when isMinSupported is false, and CreateScpi then registers no MINimum
            // command.
            _markerMin = null;

            if (isMinSupported)
            {
                _markerMin = new ImmediateAction
                {
                    CustomerVisible = true,
                    DisabledErrorMessage = "",
                    IsArray = true,
                    CallbackDelegate = new System.Action<int>(markerHandler.MarkerMin)
                };
            }
        }

        /// <summary>
        /// A null array is ignored; otherwise each node gets the full command set, and the
        /// single-node overload skips null entries.
        /// </summary>
        public void CreateScpi(string[] nodes)
        {
            if(nodes==null)
            {
                return;
            }
            foreach (string t in nodes)
            {
                CreateScpi(t);
            }

        }


        public void CreateScpi(string node)
        {
            if(node==null)
            {
                return;
            }

            // For example, node "PVT" gives ":CALCulate:PVT:MARKer<>:AOFF" and
            // ":CALCulate:PVT:MARKer<12>:MAXimum"; the AOFF command keeps empty brackets.
            _scpiExtender.SetImmediateActionCommand(_markerAllOff, string.Format(":CALCulate:{0}:MARKer<>:AOFF", node));
            _scpiExtender.SetImmediateActionCommand(_markerMax, string.Format(":CALCulate:{0}:MARKer<{1}>:MAXimum", node, _markerNum));

            if (_markerMin != null)
            {
                _scpiExtender.SetImmediateActionCommand(_markerMin, string.Format(":CALCulate:{0}:MARKer<{1}>:MINimum", node, _markerNum));
            }
        }
    }
}
