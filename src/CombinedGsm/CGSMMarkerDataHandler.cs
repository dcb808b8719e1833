/*
 * Runs zero-span markers for the combined GSM measurement and adds band functions (noise, band
 * power, band density) whose bands are measured in time along the sweep. InitializeLocal fetches
 * shared parameters from the data dictionary, and InitializeEvents subscribes to arrays that
 * InitializeLocal has filled. No band edge is stored on its own: left and right are worked out
 * from the marker's X position and the band span, so editing an edge moves the marker to the
 * band's center and rewrites the span. Function Y values come from CalculateMarkerFunctionY, which
 * maps the time axis onto shared frequency-domain routines.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedGsm
{
    public class CGSMMarkerDataHandler : MarkerDataHandlerTimeDomain
    {
        /// <summary>
        /// Used when the platform table has no entry for the current RBW; for example, an RBW of
        /// 30000 gives an equivalent noise bandwidth of 30000 * 1.06 = 31800.
        /// </summary>
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        private IEnumParameterArray m_markerFuncTypeArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IIntParameter m_sweepPoints;
        private IEnumParameter m_detector;
        private IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Maps RBW values to noise-bandwidth factors, keyed by the exact RBW value, so an RBW that
        /// is not in the table uses the default factor.
        /// </summary>
        private Hashtable m_noiseTable;
        private IDoubleParameter _startTime;

        public CGSMMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }

        protected override IListParameterArray m_resultTraceArray
        {
            // Zero-span traces, indexed throughout this class by the marker's trace number minus
            // one.
            get { return _dataDictionary.SafeGet<IListParameterArray>("ZeroSpanTrace"); }
        }

        protected override IDoubleParameter m_startTime
        {
            // Start time is a private parameter fixed at 0, created on first access and skipped in
            // save/recall, so the marker time axis always starts at zero.
            get { return _startTime ?? (_startTime = new DoubleParameter() {Value = 0.0, SaveRecallType = SaveRecallType.SkipParamValueInSaveRecall}); }
        }

        protected override IDoubleParameter m_stopTime
        {
            // Stop time is the same "Sweep Time" parameter that m_sweepTime reads, so both always
            // agree.
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time"); }
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            Hashtable platformDb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_noiseTable = (Hashtable)platformDb["RbwGaussianNoiseBwFactor"];
            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunctionType");
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandSpan");
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandRight");
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandLeft");
            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");
            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            // The band edge arrays are hooked to both change and touch, so writing the same edge
            // value again still moves the marker to the center and rewrites the span.
            _eventConnectionManager.Add(m_markerFuncTypeArray, MarkerFuncTypeValueChanged);
            _eventConnectionManager.Add(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.Add(m_bandLeftArray, BandLeftDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandLeftArray, BandLeftDataTouchedOrChanged);
        }

        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int index = ((IParameterArray)m_markerFuncTypeArray).FindIndex(sender);
            // Only a function that is turning on from Off gets a default span of 5% of sweep time;
            // for example, a 0.01 s sweep gives 0.0005 s.
            if (m_markerFuncTypeArray[index].PreviousValue.Equals(MarkerFunctionType.Off))
            {
                m_bandSpanArray[index].Value = m_sweepTime.Value * 0.05;
            }

            // Any active function forces the marker on, because the band is defined around the
            // marker position.
            if (!m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                MarkerStateDataArray[index].Value = true;
                if (GetMarkerType(index) == MarkerType.NoiseDelta)
                {
                    // When function is done turning on, but marker is stil noise--we'll turn to normal marker
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                }
            }
            // Runs on every function change, including a change to Off, so that the unit suffix
            // returns to the plain marker unit.
            SetMarkerYUnit(index);
        }

        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int index = ((IParameterArray)MarkerTypeDataArray).FindIndex(sender);
            // Delta type takes priority in the suffix, so it has to be reapplied after the base
            // handler changes the type.
            SetMarkerYUnit(index);
        }

        /// <summary>
        /// Priority order: Delta gives dB whatever the function is; Noise or BandDensity gives
        /// dBm/Hz; anything else, BandPower included, gives dBm.
        /// </summary>
        private void SetMarkerYUnit(int index)
        {
            string suffix = "";
            if (MarkerTypeDataArray[index].Value.Equals(MarkerType.Delta))
            {
                suffix = "dB";
            }
            else if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Noise)
                || m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.BandDensity))
            {
                suffix = "dBm/Hz";
            }
            else
            {
                suffix = "dBm";
            }
            ((INumericParameter)MarkerYDataArray[index]).FormattedValueSuffix = suffix;

            // Only marker 0 copies its suffix to every HarmonicsResults entry.
            if (index == 0)
            {
                IDoubleParameterArray harmArray = _dataDictionary.SafeGet<IDoubleParameterArray>("HarmonicsResults");
                foreach (IDoubleParameter item in harmArray)
                {
                    item.FormattedValueSuffix = suffix;
                }
            }
        }

        /// <summary>
        /// Example: with the left edge at 1 ms and the right edge set to 3 ms, the marker moves to
        /// 2 ms and the span becomes 2 ms; setting the right edge to 0.5 ms clamps it to 1 ms and
        /// gives a span of 0.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = ((IParameterArray)m_bandRightArray).FindIndex(sender);
            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double newBandRight = m_bandRightArray[index].Value;
                // The left edge is worked out from the current X position and span, which this
                // edit has not changed yet, so it stays the fixed edge.
                double currentBandLeft = GetBandLeft(index);
                if (newBandRight < currentBandLeft)
                {
                    m_bandRightArray[index].Value = currentBandLeft;
                    newBandRight = currentBandLeft;
                }
                SetMarkerAbsXPosition(index, (currentBandLeft + newBandRight) / 2);
                m_bandSpanArray[index].Value = newBandRight - currentBandLeft;
            }
        }

        /// <summary>
        /// Mirrors the right-edge handler: the left edge cannot pass the right edge, and the right
        /// edge stays fixed while the center and span are recomputed.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = ((IParameterArray)m_bandLeftArray).FindIndex(sender);
            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double currentBandRight = GetBandRight(index);
                double newBandLeft = m_bandLeftArray[index].Value;
                if (newBandLeft > currentBandRight)
                {
                    m_bandLeftArray[index].Value = currentBandRight;
                    newBandLeft = currentBandRight;
                }
                SetMarkerAbsXPosition(index, (newBandLeft + currentBandRight) / 2);
                m_bandSpanArray[index].Value = currentBandRight - newBandLeft;
            }
        }

        public override void MarkerAllOff()
        {
            base.MarkerAllOff();
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerFuncTypeArray[i].Value = MarkerFunctionType.Off;
            }
        }

        /// <summary>
        /// scpiIndex is 1-based. The marker is turned on first, so it stays on even when an empty
        /// trace makes the method return without moving it.
        /// </summary>
        public void MarkerPeakSearch(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (GetMarkerState(index) == false)
            {
                MarkerStateDataArray[index].Value = true;
            }

            int traceNum = GetMarkerTrace(index) - 1;
            ListValue yArray = m_resultTraceArray[traceNum].Value;

            if (yArray.Length == 0)
            {
                return;
            }
            // The strict ">" keeps the first sample on ties; if every sample is NaN, no comparison
            // succeeds and maxIndex stays at -1.
            double maxY = Double.MinValue;
            int maxIndex = -1;
            for (int i = 0; i < yArray.Length; i++)
            {
                if (Convert.ToDouble(yArray[i]) > maxY)
                {
                    maxY = Convert.ToDouble(yArray[i]);
                    maxIndex = i;
                }
            }
            MarkerXIndexDataArray[index].Value = maxIndex;
        }

        #region Accessors

        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
        }

        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// For example, a center at 2 ms with a 1 ms span gives 2.5 ms here and 1.5 ms from
        /// GetBandLeft; both return NaN while the marker is off.
        /// </summary>
        public double GetBandRight(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2;
            }
            return Double.NaN;
        }

        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2;
            }
            return Double.NaN;
        }

        /// <summary>
        /// A marker with no function uses the base calculation. Otherwise the result is NaN when
        /// the marker is off, the trace is empty, or either band edge lies outside 0 to sweep time.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                return base.GetMarkerAbsYPosition(index);
            }

            ListValue yArray = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

            if ((GetMarkerState(index) == false) || (yArray.Length == 0))
            {
                return Double.NaN;
            }
            if (HelperFunctions.IsInTheTimeRange(GetBandLeft(index), 0.0, m_sweepTime.Value) == false ||
                HelperFunctions.IsInTheTimeRange(GetBandRight(index), 0.0, m_sweepTime.Value) == false)
            {
                return Double.NaN;
            }

            double average = 0, correction = 0, result = 0;
            CalculateMarkerFunctionY(index, out result, out average, out correction);

            // The displayed Y is average plus correction, while the SCPI query returns the
            // separate result output.
            return (average + correction);
        }

        public override double GetMarkerScpiY(int index)
        {
            return GetMarkerScpiY(index, false);
        }

        /// <summary>
        /// ignoreDeltaMode is true only when reading the reference marker, so that the reference's
        /// own delta setting is not applied again.
        /// </summary>
        private double GetMarkerScpiY(int index, bool ignoreDeltaMode)
        {
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                return base.GetMarkerScpiY(index);
            }

            ListValue yArray = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

            if ((GetMarkerState(index) == false) || (yArray.Length == 0))
            {
                return Double.NaN;
            }
            if (HelperFunctions.IsInTheTimeRange(GetBandLeft(index), 0.0, m_sweepTime.Value) == false ||
                HelperFunctions.IsInTheTimeRange(GetBandRight(index), 0.0, m_sweepTime.Value) == false)
            {
                return Double.NaN;
            }

            double average = 0, correction = 0, result = 0;
            CalculateMarkerFunctionY(index, out result, out average, out correction);

            if (GetMarkerType(index) == MarkerType.Delta && !ignoreDeltaMode)
            {
                // Reference numbers are 1-based. For example, a result of -80 against a reference
                // of -90 returns 10. Markers with different functions give NaN, because their
                // values are not comparable.
                int refIndex = GetMarkerReference(index) - 1;
                if (m_markerFuncTypeArray[index].Value.Equals(m_markerFuncTypeArray[refIndex].Value))
                {
                    return result - GetMarkerScpiY(refIndex, true);
                }
                return Double.NaN;
            }

            return result;
        }

        // Only for Marker function xy data.  Normal Marker will use the standard calculation.
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double noiseFactor;

            // Hashtable lookup uses the boxed double as the key, so only an exact RBW match finds
            // a table factor.
            if (m_noiseTable.Contains(m_rbw.Value))
            {
                noiseFactor = Convert.ToDouble(m_noiseTable[m_rbw.Value]);
            }
            else
            {
                noiseFactor = NOISEBW_FACTOR_DEFAULT;
            }
            // The equivalent noise bandwidth is the only bandwidth passed to BandPower and
            // BandDensity.
            double equNoiseBw = noiseFactor*m_rbw.Value;

            ListValue yData = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

            switch ((MarkerFunctionType)m_markerFuncTypeArray[index].Value)
            {
                case MarkerFunctionType.Noise:
                    // The time axis is passed as a frequency axis: half the sweep time is the
                    // center, the full sweep time is the span, and the marker's time X and band
                    // span mark the region to measure.
                    FreqDomainMarkerFunctionCalculation.MarkerNoise(yData, false, m_sweepTime.Value/2,
                        m_sweepTime.Value, m_rbw.Value, equNoiseBw, m_vbw.Value, m_sweepTime.Value, m_sweepPoints.Value,
                        (Detector)m_detector.Value, BriroDor.Types.AverageType.Rms, GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out correction, out result);
                    break;
                case MarkerFunctionType.BandPower:
                    FreqDomainMarkerFunctionCalculation.BandPower(yData, false, m_sweepTime.Value/2,
                        m_sweepTime.Value, equNoiseBw, m_sweepPoints.Value, BriroDor.Types.AverageType.Rms, GetMarkerAbsXPosition(index),
                        GetBandSpan(index), out average, out result);
                    // Only the noise function makes a correction, so the other cases set it to
                    // zero for the display sum.
                    correction = 0;
                    break;
                case MarkerFunctionType.BandDensity:
                    FreqDomainMarkerFunctionCalculation.BandDensity(yData, m_sweepTime.Value/2, m_sweepTime.Value,
                        equNoiseBw, m_sweepPoints.Value, BriroDor.Types.AverageType.Rms, GetMarkerAbsXPosition(index),
                        GetBandSpan(index), out average, out result);
                    correction = 0;
                    break;
                default:
                    // Off also ends up here, so callers must check for Off before calling.
                    throw (new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType"));
            }
        }
        #endregion


    }
}
