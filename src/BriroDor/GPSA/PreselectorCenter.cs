/*
 * Picks the frequency used for preselector centering. In zero span this is the center frequency;
 * otherwise it is the selected marker's X value. A peak search is first run with that marker when
 * it is in Position mode or lies outside the displayed span.
 */
using System;
using BriroDor.Measurements;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    public class PreselectorCenter : CommonPreselectorCenter
    {
        private IMarkerFunctionality _markers;
        private IPeakSearchFunctionality _peak;

        public PreselectorCenter(GPSAMeasurement meas, IPeakSearchFunctionality peak, IMarkerFunctionality markers)
            : base(meas)
        {
            _peak = peak;
            _markers = markers;
        }

        protected override double GetPreselectorCenteringFrequency()
        {
            int markerNumber = _state.SafeGet<IIntParameter>("SelectedMarker").Value;
            var markerModeParam = _state.SafeGet<IEnumParameterArray>("MarkerMode");
            var type = (MarkerMode)markerModeParam[markerNumber - 1].Value;
            IFrequencyParameter span = _state.SafeGet<IFrequencyParameter>("Span");
            IFrequencyParameter centerFreq = _state.SafeGet<IFrequencyParameter>("Center Frequency");
            IDoubleParameterArray markerXValues = _state.SafeGet<IDoubleParameterArray>("MarkerXBase");
            double spanVal = span.Value;
            double centerFreqVal = centerFreq.Value;
            bool doPeakSearch = false;

            if (spanVal == 0)
            {
                return centerFreqVal;
            }

            if (type == MarkerMode.Position)
            {
                doPeakSearch = true;
            }
            else
            {
                // These are the displayed span edges. For example, a center of 1 GHz and a span of
                // 100 MHz give 950 MHz to 1.05 GHz, and a marker at 1.2 GHz triggers the search.
                double current = centerFreqVal - (spanVal / 2);
                double end = centerFreqVal + (spanVal / 2);
                double targetFreq = markerXValues[markerNumber - 1].Value;
                if ((targetFreq < current) || (targetFreq > end))
                {
                    doPeakSearch = true;
                }
            }

            if (doPeakSearch)
            {
                _peak.DoSearch(markerNumber, PeakSearchType.Peak);
            }

            // The value is read after the optional search instead of reusing targetFreq, so any
            // change the search makes to MarkerXBase is what gets returned.
            return markerXValues[markerNumber - 1].Value;


        }
    }
}
