/*
 * Connects limit unit parameters from a data dictionary to a VmaLimitUiFunctionality shim and a
 * VmaLimitsHandler through one shared EventConnectionManager. The constructor looks up the
 * parameters, attaches value-changed callbacks for X and Y units, lets the handler subscribe its
 * own events, then connects the shim's immediate actions.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class VmaLimitParamEvents
    {
        private VmaLimitUiFunctionality _eventShim;
        private VmaLimitsHandler _handler;
        private EventConnectionManager _eventConnector;
        private IDataDictionary _dict;

        private IEnumParameterArray _xUnits;
        private IEnumParameterArray _yUnits;
        private IEnumParameterArray _xReference;

        public VmaLimitParamEvents(IDataDictionary dict, EventConnectionManager ec, VmaLimitsHandler handler)
        {
            _dict = dict;
            _eventConnector = ec;
            // The shim must exist before the subscriptions below, since each callback is one of
            // its methods.
            _eventShim = new VmaLimitUiFunctionality(_dict, handler);

            // A null lookup result casts to null, which the checks below skip; a non-null value of
            // another type throws InvalidCastException.
            _xUnits = (IEnumParameterArray)(object)_dict["LimitXUnits"];
            _yUnits = (IEnumParameterArray)(object)_dict["LimitYUnits"];
            _xReference = (IEnumParameterArray)(object)_dict["LimitXReference"];

            // subscribe to limit parameter value changes

            // connect xunits changed events
            if (_xUnits != null)
            {
                _eventConnector.Add((IParameterArray)_xUnits, new EventHandler(_eventShim.XUnits_ValueChanged));
            }

            // connect yunits changed events
            if (_yUnits != null)
            {
                _eventConnector.Add((IParameterArray)_yUnits, new EventHandler(_eventShim.YUnits_ValueChanged));
            }

            // save handler
            _handler = handler;
            _handler.SubscribeEvents(_eventConnector);


            _eventShim.ConnectImmediateActions();
        }

        /// <summary>
        /// Passes SCPI tree wiring to the same shim the constructor built.
        /// </summary>
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender extender, string measNode)
        {
            _eventShim.ConnectSpiderman(tree, extender, measNode);
        }
    }
}
