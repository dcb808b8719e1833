/*
 * Links the window's view name to the signal-tracking flag and the view-select parameter. A direct
 * view-name change sets tracking and view select, and adjusting writes the matching view name
 * back. ViewSwitchDataKey and SigTrackViewName must be set before either method runs.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class WpfSigTrackViewSwitchDepInfo : WpfViewSwitchDepInfoBase
    {
        public string ViewSwitchDataKey { get; set; }
        public string SigTrackViewName { get; set; }
        // The default viewName is "Graphical" and "Numerical".
        public Dictionary<Enum, string> ViewNameTable { get; set; }
        public IBooleanParameter _sigTrack;

        public WpfSigTrackViewSwitchDepInfo(IDataDictionary data, string[] superiorNames)
            : base(data, superiorNames)
        {
            _data = data;
            // The tracking parameter is fetched once, but the view-select parameter is looked up
            // on every call.
            _sigTrack = _data.SafeGet<IBooleanParameter>("SignalTracking");
        }

        public override void FirstChange()
        {
            base.FirstChange();

            object viewName = _externalObj.Value;
            IEnumParameter viewSwitch = _data.SafeGet<IEnumParameter>(ViewSwitchDataKey);

            // An unmatched name changes neither parameter, and Numerical leaves tracking as it is.
            if (viewName.Equals(SigTrackViewName))
            {
                _sigTrack.Value = true;
                viewSwitch.Value = ViewSelect.Graphs;
            }
            else if (viewName.Equals("Graphical"))
            {
                _sigTrack.Value = false;
                viewSwitch.Value = ViewSelect.Graphs;
            }
            else if (viewName.Equals("Numerical"))
            {
                viewSwitch.Value = ViewSelect.Table;
            }
        }

        public override void Adjust()
        {
            // A user view with no instigator keeps its name.
            if (IsActiveViewAUserView() && _dependencyResolver.Instigator == null) return;

            base.Adjust();
            IEnumParameter viewSelect = _data.SafeGet<IEnumParameter>(ViewSwitchDataKey);

            if (viewSelect.Value.Equals(ViewSelect.Graphs))
            {
                // Adjust writes the literal Signal Track, while FirstChange matches
                // SigTrackViewName, so the two agree only if that property holds the same text.
                if (_sigTrack.Value)
                    SetViewName("Signal Track");
                else
                    SetViewName("Graphical");
            }
            else if (viewSelect.Value.Equals(ViewSelect.Table))
            {
                SetViewName("Numerical");
            }
        }
    }
}
