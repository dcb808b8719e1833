/*
 * Runs markers over a time-domain trace view. Each marker's trace type selects one of five float
 * lists in the data dictionary. Its time position maps to a sample index through
 * PVT_SampleInterval and PvT_TimeRefTime: index = (time + refTime) / interval, and time = index ×
 * interval − refTime. Peak and minimum searches move a marker by setting its X index. The Y
 * readout takes the sample at the rounded index, and delta markers subtract their reference
 * marker's value. A change handler on the trace-type array reverts a choice of hold or mask trace
 * while that trace's state flag is off.
 */
using System;
using Keysight.SA.Data;
using BriroDor.MacUtilities;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.PvT1xev {
    public class MarkerDataHandler : MarkerDataHandlerTimeDomain {
        public const int TOTAL_MARKER_NUM = 12;

        public delegate void MarkerImmDel();
        public delegate void MarkerImmDelIndex(int indexOne);

        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic) {
        }

        /// <summary>
        /// Base events are registered first. The trace-type handler is then added, so every change
        /// to any marker's trace selection passes through MarkerTraceValueChanged.
        /// </summary>
        protected override void InitializeEvents() {
            base.InitializeEvents();

            _eventConnectionManager.Add(MarkerTraceDataArray, new EventHandler(MarkerTraceValueChanged));
        }

        /// <summary>
        /// Turns back a trace selection whose trace is switched off. For max hold, min hold and
        /// either limit mask, when the matching state flag exists and is false, the element is set
        /// back to its previous value. A missing flag leaves the new choice in place, and an RF
        /// envelope choice is never reverted.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args) {
            int index = MarkerTraceDataArray.FindIndex(sender);
            MarkerTraceTypeEvdo type = (MarkerTraceTypeEvdo)MarkerTraceDataArray[index].Value;

            switch (type) {
                case MarkerTraceTypeEvdo.Maxhold:
                    IBooleanParameter MaxHoldTrace = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
                    if (MaxHoldTrace != null && !MaxHoldTrace.Value) {
                        ((IDataObject)MarkerTraceDataArray[index]).Value = ((IDataObject)MarkerTraceDataArray[index]).PreviousValue;
                    }
                    break;
                case MarkerTraceTypeEvdo.Minhold:
                    IBooleanParameter MinHoldTrace = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MinHoldState");
                    if (MinHoldTrace != null && !MinHoldTrace.Value) {
                        ((IDataObject)MarkerTraceDataArray[index]).Value = ((IDataObject)MarkerTraceDataArray[index]).PreviousValue;
                    }
                    break;
                // Both mask types share one state flag, so with masks off neither of them can be
                // selected.
                case MarkerTraceTypeEvdo.UpperLimitMask:
                case MarkerTraceTypeEvdo.LowerLimitMask:
                    IBooleanParameter pLimitMaskState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
                    if (pLimitMaskState != null && !pLimitMaskState.Value) {
                        ((IDataObject)MarkerTraceDataArray[index]).Value = ((IDataObject)MarkerTraceDataArray[index]).PreviousValue;
                    }
                    break;
            }
        }

        /// <summary>
        /// Takes the one-based marker number used over SCPI. It switches the marker on, then scans
        /// the selected trace for its largest sample and sets the marker's X index to it. Because
        /// the test is a strict &gt;, the first of equal peaks wins, so [-20, -5, -5] gives index
        /// 1. With no trace or an empty trace the marker is still switched on, but its position is
        /// left unchanged.
        /// </summary>
        public void MarkerMax(int scpiIndex) {
            int index = scpiIndex - 1;
            if (!this.GetMarkerState(index)) {
                this.MarkerStateDataArray[index].Value = true;
            }
            SAListParameter<float> pData = GetTraceData(index);
            if (pData == null) {
                return;
            }
            SAListValue<float> data = pData.Value;
            if (data.Length != 0) {
                double maxValue = Double.MinValue;
                int maxIndex = -1;
                for (int i = 0; i < data.Length; i++) {
                    if (data[i] > maxValue) {
                        maxValue = data[i];
                        maxIndex = i;
                    }
                }
                this.MarkerXIndexDataArray[index].Value = maxIndex;
            }
        }

        /// <summary>
        /// Mirrors MarkerMax: it takes a one-based marker number and switches the marker on, then
        /// the first smallest sample wins, so [-5, -20, -20] gives index 1. No trace or an empty
        /// trace leaves the position unchanged.
        /// </summary>
        public void MarkerMin(int scpiIndex) {
            int index = scpiIndex - 1;
            if (!this.GetMarkerState(index)) {
                this.MarkerStateDataArray[index].Value = true;
            }
            SAListParameter<float> pData = GetTraceData(index);
            if (pData == null) {
                return;
            }
            SAListValue<float> data = pData.Value;
            if (data.Length != 0) {
                double minValue = Double.MaxValue;
                int minIndex = -1;
                for (int i = 0; i < data.Length; i++) {
                    if (data[i] < minValue) {
                        minValue = data[i];
                        minIndex = i;
                    }
                }
                this.MarkerXIndexDataArray[index].Value = minIndex;
            }
        }

        /// <summary>
        /// Takes a zero-based marker index. It returns NaN when there is no trace, the marker is
        /// off or the trace is empty; otherwise it reads the sample nearest the fractional X index.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index) {
            SAListParameter<float> pData = GetTraceData(index);
            if (pData == null) {
                return double.NaN;
            }
            SAListValue<float> data = pData.Value;
            if (!this.GetMarkerState(index) || data.Length == 0) {
                return Double.NaN;
            }

            // GetMarkerXIndex yields NaN for an off or out-of-range marker, and NaN fails both
            // comparisons below, so that case falls through to NaN.
            double xIndex = this.GetMarkerXIndex(index);

            if (xIndex >= 0 && xIndex <= data.Length - 1) {
                // Math.Round rounds half to even by default, so an X index of 2.6 reads data[3]
                // but 2.5 reads data[2].
                return data[(int)Math.Round(xIndex)];
            }

            return Double.NaN;
        }

        /// <summary>
        /// Normal markers report their own value. Delta markers report the difference from their
        /// reference marker, so −10 against a reference of −30 gives 20. Other types give NaN, as
        /// do delta markers whose own or reference position falls outside its trace.
        /// </summary>
        public override double GetMarkerScpiY(int index) {
            MarkerType type = this.GetMarkerType(index);
            switch (type) {
                case MarkerType.Normal:
                    return this.GetMarkerAbsYPosition(index);

                case MarkerType.Delta:
                    // The reference is stored one-based, so it is shifted to the zero-based index
                    // the other methods take.
                    int refIndex = this.GetMarkerReference(index) - 1;
                    if (this.IsMarkerInRange(index) && this.IsMarkerInRange(refIndex)) {
                        return this.GetMarkerAbsYPosition(index) - this.GetMarkerAbsYPosition(refIndex);
                    }
                    return Double.NaN;
                default:
                    return Double.NaN;
            }
        }

        #region Get functions (Absolute X value, X index and Marker Y value)

        /// <summary>
        /// Converts the marker's time to a fractional sample index: a time of 10 µs,
        /// PvT_TimeRefTime of 20 µs and interval of 1 µs give (10 + 20) / 1 = 30. An off marker, a
        /// missing trace, or an index outside [0, length − 1] gives NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index) {
            if (!GetMarkerState(index)) {
                return double.NaN;
            }

            SAListParameter<float> pData = GetTraceData(index);
            if (pData == null) {
                return double.NaN;
            }

            ITimeParameter pInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            double xIndex;
            ITimeParameter pPvt_TimeRefTime = _dataDictionary.SafeGet<ITimeParameter>("PvT_TimeRefTime");
            xIndex = (this.GetMarkerAbsXPosition(index) + pPvt_TimeRefTime.Value) / pInterval.Value;
            if (xIndex > pData.Value.Length - 1 || xIndex < 0) {
                return Double.NaN;
            }
            else {
                return xIndex;
            }
        }
        #endregion

        #region Implemented abstract functions

        /// <summary>
        /// New markers start at X time 0, which maps to sample index PvT_TimeRefTime / interval,
        /// not to sample 0.
        /// </summary>
        protected override double MarkerDefaultPosition() {
            return 0;
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex: index 30 with interval 1 µs and PvT_TimeRefTime 20 µs gives
        /// 30 × 1 − 20 = 10 µs.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex) {
            ITimeParameter pInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            ITimeParameter pPvt_TimeRefTime = _dataDictionary.SafeGet<ITimeParameter>("PvT_TimeRefTime");
            return xIndex * pInterval.Value - pPvt_TimeRefTime.Value;
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Maps the marker's trace type to its dictionary key. Any other type yields null, which
        /// every caller here treats as no data: the searches return, readouts give NaN and the
        /// range test gives false.
        /// </summary>
        private SAListParameter<float> GetTraceData(int index) {
            SAListParameter<float> tracePara = null;
            switch ((MarkerTraceTypeEvdo)this.GetMarkerTrace(index)) {
                case MarkerTraceTypeEvdo.Rfenvelope:
                    tracePara = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace");
                    break;
                case MarkerTraceTypeEvdo.Maxhold:
                    tracePara = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
                    break;
                case MarkerTraceTypeEvdo.Minhold:
                    tracePara = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
                    break;
                case MarkerTraceTypeEvdo.UpperLimitMask:
                    tracePara = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace");
                    break;
                case MarkerTraceTypeEvdo.LowerLimitMask:
                    tracePara = _dataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace");
                    break;
            }
            return tracePara;
        }

        /// <summary>
        /// Tests the marker's X time plus PvT_TimeRefTime against [0, interval × length), matching
        /// the index mapping in GetMarkerXIndex.
        /// </summary>
        private bool IsMarkerInRange(int index) {
            SAListParameter<float> pData = GetTraceData(index);
            if (pData == null) {
                return false;
            }
            ITimeParameter pInterval = _dataDictionary.SafeGet<ITimeParameter>("PVT_SampleInterval");
            if (pInterval == null) {
                return false;
            }
            ITimeParameter pPvt_TimeRefTime = _dataDictionary.SafeGet<ITimeParameter>("PvT_TimeRefTime");
            // A missing PvT_TimeRefTime counts as 0 in this test.
            double xTime = this.GetMarkerAbsXPosition(index) + (pPvt_TimeRefTime != null ? pPvt_TimeRefTime.Value : 0);
            // The bound is half-open: with an interval of 1 µs and 100 samples, times from 0 up to
            // but not including 100 µs pass.
            if (0 <= xTime && xTime < pInterval.Value * pData.Value.Length) {
                return true;
            }
            return false;
        }
        #endregion

    }
}
