/*
 * Switches the gate view on and off by moving the span to zero and back. UpdateParams saves and
 * zeroes the span and disables sweep time when the view turns on; when it turns off, UpdateParams
 * restores the span and re-enables sweep time. FirstChange runs UpdateParams when GateView
 * changes, and Adjust turns the view off again when a nonzero span or an active gate conflicts
 * with it.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.GPSA.Deps
{
    public class GateViewDepInfo : DataObjDepInfo
    {
        private static Type[] _sups = new Type[]{typeof(SpanDepInfo),
                                                 typeof(GateStateDepInfo)};

        private IBooleanParameter _gateViewState;
        private IFrequencyParameter _span;
        private IBooleanParameter _zeroSpan;
        private IDoubleParameter _swTime;
        private IBooleanParameter _gateState;
        private IFrequencyParameter _saveSpan;
        private IBooleanParameter _markerTableView;
        private IBooleanParameter _peakTableView;

        public GateViewDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("GateView"), dict,  _sups)
        {
            // _externalObj is the GateView parameter handed to the base constructor.
            _gateViewState = (IBooleanParameter)_externalObj;
            _span = dict.SafeGet<IFrequencyParameter>("Span");
            _zeroSpan = dict.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _swTime = dict.SafeGet<IDoubleParameter>("Sweep Time");
            _gateState = dict.SafeGet<IBooleanParameter>("GateState");
            _saveSpan = dict.SafeGet<IFrequencyParameter>("GateViewMainSpan");
            _markerTableView = dict.SafeGet<IBooleanParameter>("MarkerTableState");
            _peakTableView = dict.SafeGet<IBooleanParameter>("PeakTableOn");
        }

        private void UpdateParams()
        {
            if (_gateViewState.Value)
            {
                // The span is saved before it is zeroed; swapping these steps would save 0 and
                // leave nothing to restore.
                _saveSpan.Value = _span.Value;

                ZeroSpanDepInfo.InternalChange(_zeroSpan, true);

                _span.Value = 0;
                
                _swTime.Enabled = false;
            }
            else
            {
                // Span is restored from the saved span only when it is still 0, so a span the user
                // has changed in the meantime is kept.
                if (_span.Value == 0.0)
                {
                    _span.Value = _saveSpan.Value;
                }

                _swTime.Enabled = true;
            }
        }

        public override void FirstChange()
        {
            UpdateParams();

            //turn off marker/peak tables if selecting GateView
            if (EnumUtils.CurrentUiType.Equals(UiType.Keyboard) && _gateViewState.Value)
            {
                if (_markerTableView.Value)
                {
                    // Only one table is turned off per change: if both are on, the marker table
                    // goes and the peak table stays.
                    _markerTableView.Value = false;
                }
                else if (_peakTableView.Value)
                {
                    _peakTableView.Value = false;
                }
            }
            
        }

        public override void Adjust()
        {
            base.Adjust();

            // Returns after the base step when the resolver reports no instigator.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Example: the view is on and the span becomes 1 MHz; the view is turned off, and
            // UpdateParams keeps the 1 MHz span because it is not 0.
            if (_span.Value > 0.0 || _gateState.Value)
            {
                if (_gateViewState.Value)
                {
                    _gateViewState.Value = false;
                    UpdateParams();
                }
            }
        }
    }
}
