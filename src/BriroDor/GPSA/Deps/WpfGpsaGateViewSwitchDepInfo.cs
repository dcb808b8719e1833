/*
 * Names the active GPSA view for the gate view switch, and turns the gate view off when the
 * keyboard UI opens a peak or marker table. The constructor maps each view type to a display name
 * and sets the gate view name and the data key that Adjust reads. Adjust shows "Gate" while the
 * gate view is on and otherwise shows the mapped name of the current view type. FirstChange also
 * updates the zero span lockout from the selected view.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class WpfGpsaGateViewSwitchDepInfo : WpfGateViewSwitchDepInfo
    {
        private IBooleanParameter _zeroSpanData;
        private IEnumParameter _viewType;
        private IBooleanParameter _peakTableView, _markerTableView;
        private IFrequencyParameter _span;
        private IDoubleParameter _swTime;

        public WpfGpsaGateViewSwitchDepInfo(BriroDor.InstInterfaces.IDataDictionary data, BriroDor.InstInterfaces.IMeasurementInfo measinfo)
            : base(data, new[] { "ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name })
        {
            _zeroSpanData = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _viewType = _data.SafeGet<IEnumParameter>("ViewType");
            _peakTableView = _data.SafeGet<IBooleanParameter>("PeakTableOn");
            _markerTableView = _data.SafeGet<IBooleanParameter>("MarkerTableState");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
            _swTime = _data.SafeGet<IDoubleParameter>("Sweep Time");
            Measinfo = measinfo;
            GateViewName = "Gate";
            ViewSwitchDataKey = "ViewType";
            // View types missing from this table leave the view name unchanged in Adjust.
            ViewNameTable = new Dictionary<Enum, string>();
            ViewNameTable.Add(GpsaViewType.Normal, "Normal");
            ViewNameTable.Add(GpsaViewType.Spectrogram, "Spectrogram");
            ViewNameTable.Add(GpsaViewType.PeakTable, "Peak Table");
            ViewNameTable.Add(GpsaViewType.MarkerTable, "Marker Table");
            ViewNameTable.Add(GpsaViewType.TraceZoom, "Trace Zoom");
            ViewNameTable.Add(GpsaViewType.ZoneSpan, "Zone Span");
            ViewNameTable.Add(GpsaViewType.MeasureAtMarker, "Measure At Marker");
        }
        protected override void TurnGateViewOff()
        {

             if (_gateViewOnOff.Value)
            {
                _gateViewOnOff.Value = false;

                // The span is restored from its previous value only while it is still 0, so a span
                // changed in the meantime is kept.
                if (_span.Value == 0.0)
                {
                    _span.Value = _span.PreviousValue;
                }
                _swTime.Enabled = true;
            }
        }
        public override void FirstChange()
        {
            // Runs the base step first; the lockout is then set on every change, true for zone
            // span and false otherwise, so leaving zone span releases it.
            base.FirstChange();

             var view = (GpsaViewType) _viewType.Value;

            if (view == GpsaViewType.ZoneSpan)
            {
                ViewDisplayCommon.LockoutZeroSpan(_data, true);
            }
            else
            {
                ViewDisplayCommon.LockoutZeroSpan(_data, false);
            }

        }


        public override void Adjust()
        {
            // With a user view active and no instigating change, the view name is left alone.
            if (IsActiveViewAUserView() && (_dependencyResolver.Instigator == null))
            {
                return;
            }
            // Example: the peak table is turned on while the gate view is on under the keyboard
            // UI; the gate view goes off, and the name then comes from ViewType, such as "Peak
            // Table".
            if((_dependencyResolver.Instigator is PeakTableViewDepInfo && _peakTableView.Value) || 
                _dependencyResolver.Instigator is MarkerTableViewDepInfo && _markerTableView.Value )
            {
                if(_gateViewOnOff.Value)
                {
                    var uiType = EnumUtils.CurrentUiType;
                    if(uiType.Equals(UiType.Keyboard)) TurnGateViewOff();
                }
            }
            if(_gateViewOnOff.Value)
            {
                SetViewName(GateViewName);
                return;
            }
            var viewType = (Enum)_data.SafeGet<IEnumParameter>(ViewSwitchDataKey).Value;
            if (ViewNameTable.ContainsKey(viewType))
                SetViewName(ViewNameTable[viewType]);
        }
        
    }
}
