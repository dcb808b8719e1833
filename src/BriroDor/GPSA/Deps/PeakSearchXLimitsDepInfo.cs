/*
 * Keeps the peak search X limits tied to the trace zoom window. Adjust turns the limit state on
 * and copies the zoom window's extent into the left and right limits while the zoom window is
 * active, and turns the limit state off otherwise. FirstChange only recomputes the limits when the
 * zoom window is active and limiting is already on, and it never changes the state itself. In zero
 * span the limits are times built from the zoom center time and zoom time; otherwise they are
 * frequencies built from the zoom center frequency and zoom span.
 */
using Common;
using Common.DR;

using Agilent.Common;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info  resetting the peak search limit
    /// </summary>
    public class PeakSearchXLimitsDepInfo : DataObjDepInfo
    {
        #region Superiors
        /// <summary>
        /// Superiors are named by string, not by type, and are passed to the base constructor
        /// together with this dependency's own name.
        /// </summary>
        private static string[] _superiors = 
        {
            "TraceZoomCFDepInfo",
            "TraceZoomSpanDepInfo",
            "TraceZoomWindowActive",
            "TraceZoomTimeDepInfo",
            "TraceZoomStateDepInfo",
            "TraceZoomCenterTimeDepInfo",
            "ZeroSpanDepInfo"
        };

        #endregion Superiors

        #region Private Members
        private IBooleanParameter _traceZoomWindowActive;
        private IBooleanParameter _peakSearchLimitState;
        private ITimeFreqParameter _peakSearchLimitLeft;
        private ITimeFreqParameter _peakSearchLimitRight;
        private IFrequencyParameter _zoomCF;
        private IFrequencyParameter _zoomSpan;
        private IBooleanParameter _zeroSpan;
        private ITimeParameter _sweepTime;

        private IFrequencyParameter _startFreq;
        private IFrequencyParameter _stopFreq;
        private ITimeParameter _zoomTime;
        private ITimeParameter _zoomCenterTime;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PeakSearchXLimitsDepInfo(IDataDictionary info)
            : base((IParameter)info[DisplayLinesNameStrings.PeakSearchLimitState],
            info, _superiors, "PeakSearchXLimitsDepInfo")
        {
            //Get the parameters
            _traceZoomWindowActive = info.SafeGet<IBooleanParameter>("TraceZoomWindowActive");
            _peakSearchLimitState = info.SafeGet<IBooleanParameter>(DisplayLinesNameStrings.PeakSearchLimitState);
            _peakSearchLimitLeft = info.SafeGet<ITimeFreqParameter>(DisplayLinesNameStrings.PeakSearchLimitLeft);
            _peakSearchLimitRight = info.SafeGet<ITimeFreqParameter>(DisplayLinesNameStrings.PeakSearchLimitRight);
            _zoomCF = info.SafeGet<IFrequencyParameter>("TraceZoomCF");
            _zoomSpan = info.SafeGet<IFrequencyParameter>("TraceZoomSpan");
            // Read from _data rather than from info, unlike the parameters around it.
            _zeroSpan = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");
            _sweepTime = info.SafeGet<ITimeParameter>("Sweep Time");

            _startFreq = info.SafeGet<IFrequencyParameter>("Start Frequency UI");
            _stopFreq = info.SafeGet<IFrequencyParameter>("Stop Frequency UI");
            _zoomTime = info.SafeGet<ITimeParameter>("TraceZoomTime");
            _zoomCenterTime = info.SafeGet<ITimeParameter>("TraceZoomCenterTime");
        }

        /// <summary>
        /// Centers a window of the zoom width on the zoom center, so the limits always stay
        /// symmetric. For example, a zoom center of 1 GHz with a 200 MHz zoom span gives limits of
        /// 900 MHz and 1.1 GHz.
        /// </summary>
        private void ZoomedPeakSearchLimit()
        {
            double halfSpan;
            // The zero-span flag picks the units: time in zero span, frequency otherwise. For
            // example, a zoom center time of 5 ms with a 2 ms zoom time gives limits of 4 ms and 6
            // ms.
            if (_zeroSpan.Value)
            {
                halfSpan = _zoomTime.Value / 2.0;
                _peakSearchLimitLeft.Value = _zoomCenterTime.Value - halfSpan;
                _peakSearchLimitRight.Value = _zoomCenterTime.Value + halfSpan;
            }
            else
            {
                halfSpan = _zoomSpan.Value / 2.0;
                _peakSearchLimitLeft.Value = _zoomCF.Value - halfSpan;
                _peakSearchLimitRight.Value = _zoomCF.Value + halfSpan;
            }
        }

        /// <summary>
        /// FirstChange operation
        /// </summary>
        public override void FirstChange()
        {
            // The base handling runs before the limits are recomputed.
            base.FirstChange();

            // Both must be true. If limiting is off, the existing limits are left alone even when
            // the zoom window is active.
            if (_traceZoomWindowActive.Value && _peakSearchLimitState.Value)
            {
                ZoomedPeakSearchLimit();
            }
        }

        /// <summary>
        /// Adjust operation
        /// </summary>
        public override void Adjust()
        {
            // Limiting follows the zoom window exactly: any limit state set by hand is overwritten
            // each time Adjust runs.
            if (_traceZoomWindowActive.Value)
            {
                _peakSearchLimitState.Value = true;
                ZoomedPeakSearchLimit();
            }
            else
                _peakSearchLimitState.Value = false;  
        }

    }
}
