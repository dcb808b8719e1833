/*
 * Handles marker placement, readout and peak search for two marker traces. On the RF envelope
 * trace the x axis is time from 0 to the display time. On the RF spectrum trace it is frequency
 * across center ± span/2. InitializeLocal caches parameters from the shared data dictionary, and
 * InitializeEvents then subscribes handlers to those cached arrays, so it must run second.
 * Absolute x values and trace-point indices are converted both ways through GetMarkerXIndex and
 * MarkerAbsXFromXIndex. A y readout either indexes the trace directly (function Off) or hands
 * band-based noise, band power and band density work to FreqDomainMarkerFunctionCalculation. The
 * change handlers keep function, marker type, trace and band edges consistent, and the peak-search
 * methods take 1-based marker numbers and move markers by writing their x index.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api.Utility;
using Keysight.SA.Data;
using RelativeStepProvider = BriroDor.Measurements.IbemMeasurement.ParameterStateFactory.RelativeStepProvider;
using MarkerType = BriroDor.Measurements.MarkerDepInfos.MarkerType;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Per-marker state, type, trace, reference and x-index arrays, plus helpers such as
    /// GetMarkerState, GetMarkerTrace and SetMarkerAbsXPosition, are inherited and indexed by
    /// zero-based marker index.
    /// </summary>
    public class IbemMarkerDataHandler : MarkerDataHandlerBase
    {
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// While the DirtyMarker flag is true, band-function readouts in GetMarkerAbsYPosition and
        /// GetMarkerScpiY return NaN.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Fallback noise-bandwidth factor for non-FFT measurements whose RBW has no entry in
        /// m_noiseTable.
        /// </summary>
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Noise-bandwidth factor used for every FFT measurement, whatever the RBW.
        /// </summary>
        private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;
        private const double FLATTOP_ENBW = 3.8193596326113513;

        /// <summary>
        /// Per-marker function; any value other than Off routes y readouts through
        /// CalculateMarkerFunctionY.
        /// </summary>
        private IEnumParameterArray m_markerFuncTypeArray;
        /// <summary>
        /// Per-marker band width in x units; GetBandLeft and GetBandRight derive the edges as
        /// marker x ± half of this value.
        /// </summary>
        private IDoubleParameterArray m_bandSpanArray;
        /// <summary>
        /// Edge edits arrive through this array and the left-edge array below, but readouts compute
        /// edges from marker x and band span rather than reading these values back.
        /// </summary>
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IIntParameter m_sweepPoints;
        private IEnumParameter m_measmethod;
        private IEnumParameter m_detector;
        /// <summary>
        /// UpdateXArrayFromMarkerTrace swaps the step provider, knob provider and unit suffix of
        /// each entry when its marker changes trace.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerAbsXArray;
        /// <summary>
        /// Each provider is built from a relative factor and the parameter it is relative to:
        /// envelope steps use XScalePerDivision (0.1 for steps, 0.05 for the knob), spectrum steps
        /// use Span (0.01 and 0.001).
        /// </summary>
        private RelativeStepProvider m_RfEnvelopeStepProvider;
        private RelativeStepProvider m_RfEnvelopeRpgProvider;
        private RelativeSpecMarkerStepProvider m_RfSpectrumStepProvider;
        private RelativeSpecMarkerStepProvider m_RfSpectrumRpgProvider;
        /// <summary>
        /// Keyed by RBW value; because Hashtable lookup on a boxed double needs an exact match, an
        /// RBW not listed falls back to NOISEBW_FACTOR_DEFAULT.
        /// </summary>
        private Hashtable m_noiseTable;

        public IbemMarkerDataHandler(int markerCount, BriroDor.InstInterfaces.IDataDictionary dd)
            : base(markerCount, dd)
        {

        }

        /// <summary>
        /// Fetched from the dictionary on every access rather than cached; virtual, so a subclass
        /// can return a different parameter.
        /// </summary>
        protected virtual IDoubleParameter CenterFrequency
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency"); }
        }

        protected virtual IDoubleParameter Span
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Span"); }
        }


        protected override void InitializeLocal()
        {
            // The base initialization runs first; the parameters below are then cached once for
            // the handler's lifetime.
            base.InitializeLocal();

            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(IbemNames.MarkerFunctionType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandLeft);
            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");
            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            m_measmethod = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
            m_detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            m_noiseTable = (Hashtable)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["RbwGaussianNoiseBwFactor"];
            m_markerXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            // The step providers exist only after this point, and UpdateXArrayFromMarkerTrace
            // installs them, so no marker may change trace before InitializeLocal has run.
            m_RfSpectrumStepProvider = new RelativeSpecMarkerStepProvider(0.01, "Span", _dataDictionary);
            m_RfSpectrumRpgProvider = new RelativeSpecMarkerStepProvider(0.001, "Span", _dataDictionary);
            m_RfEnvelopeStepProvider = new RelativeStepProvider(0.1, "XScalePerDivision", _dataDictionary);
            m_RfEnvelopeRpgProvider = new RelativeStepProvider(0.05, "XScalePerDivision", _dataDictionary);
        }
         
        /// <summary>
        /// Band edge and span handlers listen to both value-change and data-touched events, so
        /// re-entering the same edge value still recenters the marker. Function-type and trace
        /// arrays react to value changes only.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(m_markerFuncTypeArray, MarkerFuncTypeValueChanged);
            _eventConnectionManager.Add(m_bandSpanArray, BandSpanDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandSpanArray, BandSpanDataTouchedOrChanged);
            _eventConnectionManager.Add(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.Add(m_bandLeftArray, BandLeftDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(m_bandLeftArray, BandLeftDataTouchedOrChanged);
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
        }

        /// <summary>
        /// Band functions are only kept on the spectrum trace: moving a marker to any other trace
        /// while a function is active forces the function Off before the x axis is reconfigured.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTraceDataArray.FindIndex(sender);
            if (!MarkerTraceDataArray[index].Value.Equals(MarkerTrace.RfSpectrum) && !m_markerFuncTypeArray[index].Value.Equals(Measurements.BluetoothEnums.MarkerFunctionType.Off))
            {
                m_markerFuncTypeArray[index].Value = (BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.Off);
            }

            UpdateXArrayFromMarkerTrace(index);
        }

        /// <summary>
        /// The step providers and unit suffix are installed only on an actual transition into the
        /// spectrum or envelope trace, judged by PreviousValue. Staying on the same trace or moving
        /// to any other trace leaves them unchanged. In every case the marker is then moved to the
        /// default position for its current trace.
        /// </summary>
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            IEnumParameter markerTr = MarkerTraceDataArray[index];
            MarkerTrace curTraceValue = (MarkerTrace) markerTr.Value;

            // After a trace change the marker is always absolute.
            if (GetMarkerType(index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta)
            {
                MarkerTypeDataArray[index].Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Absolute;
            }

            if (curTraceValue != MarkerTrace.RfEnvelope)
            {
                if (curTraceValue == MarkerTrace.RfSpectrum && (MarkerTrace) markerTr.PreviousValue != MarkerTrace.RfSpectrum)
                {
                    m_markerXArray[index].StepProvider = m_RfSpectrumStepProvider;
                    m_markerXArray[index].RpgProvider = m_RfSpectrumRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "Hz";
                }
            }
            else if ((MarkerTrace)markerTr.PreviousValue != MarkerTrace.RfEnvelope)
            {
                m_markerXArray[index].StepProvider = m_RfEnvelopeStepProvider;
                m_markerXArray[index].RpgProvider = m_RfEnvelopeRpgProvider;
                m_markerXArray[index].FormattedValueSuffix = "s";
            }

            //Define MarkerXIndex value with right step size 
            SetMarkerAbsXPosition(index, DefaultPositionForMarker(index), true);
        }

         
        /// <summary>
        /// SelectedMarker is 1-based, hence the -1 to reach the array index.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return DefaultPositionForMarker(SelectedMarker.Value - 1);
        }

        /// <summary>
        /// Example: a center of 2.44 GHz gives 2.44005 GHz on any non-envelope trace, and a display
        /// time of 1 ms gives 0.5 ms on the envelope trace.
        /// </summary>
        private double DefaultPositionForMarker(int markerIndex)
        {
            // The default position follows the trace of the given marker.
            if (GetMarkerTrace(markerIndex) != (int)MarkerTrace.RfEnvelope)
            {
                return _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value + 50000.0;
            }
         
            return _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2.0;
        }

        /// <summary>
        /// Returns NaN for a negative index. With the function Off, it reads the trace point
        /// nearest the marker's x index when the marker lies inside the trace's x window. Otherwise
        /// it returns the band-function result. NaN is returned whenever the marker is off, the
        /// trace is empty, a band edge lies outside the spectrum window, or the dirty flag is set.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (index < 0)
            {
                return Double.NaN;
            }
            double cf, span, left, right;
            var resultY = GetMarkerYValues(index);

            if (m_markerFuncTypeArray[index].Value.Equals(Measurements.BluetoothEnums.MarkerFunctionType.Off))
            {
                if ((!GetMarkerState(index)) || (resultY.Length == 0))
                {
                    return Double.NaN;
                }
                int curTraceValue = GetMarkerTrace(index);
                switch (curTraceValue)
                {
                    // For the envelope, cf and span describe the window from 0 to the display
                    // time, so the same range helper can test a time position.
                    case (int)MarkerTrace.RfEnvelope:
                        cf = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2;
                        span = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                        left = 0;
                        right = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                        break;
                    // For the spectrum, cf and span describe the window from center − span/2 to
                    // center + span/2.
                    case (int)MarkerTrace.RfSpectrum:
                        cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                        left = cf - span / 2;
                        right = cf + span / 2;
                        break;
                    default:
                        return double.NaN;
                }

                // The x index is rounded to the nearest trace point; for example, an index of 40.6
                // reads resultY[41].
                double markerAbsXPos = GetMarkerAbsXPosition(index);
                double m_pointCount = GetMarkerXIndex(index);
                if (MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(markerAbsXPos, cf, span))
                {
                    return Convert.ToDouble(resultY[(int)Math.Round(m_pointCount)]);
                }

                return Double.NaN;
            }

            SAListValue<float> yValues = resultY;
            if ((!GetMarkerState(index)) || (yValues.Length == 0))
            {
                return Double.NaN;
            }

            // Both band edges must fall inside the spectrum window, not just the marker. Example:
            // center 2.44 GHz and span 10 MHz give a window of 2.435–2.445 GHz. A marker at 2.444
            // GHz with a 4 MHz band has its right edge at 2.446 GHz, so the result is NaN.
            if ((!MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), CenterFrequency.Value, Span.Value)) ||
               (!MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), CenterFrequency.Value, Span.Value)) ||
               (m_dirtyFlag.Value))
            {
                return Double.NaN;
            }

            double x, correctionValue, y;
            // The average and correction outputs are discarded; only the function result is
            // returned.
            CalculateMarkerFunctionY(index, out y, out x, out correctionValue);

            return y;
        }

        /// <summary>
        /// Band functions keep their markers absolute (see MarkerFuncTypeValueChanged), so
        /// switching a marker to Delta turns its function Off once the base handler has run.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int index = MarkerTypeDataArray.FindIndex(sender);

            if (GetMarkerType(index) == BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta)
            {
                m_markerFuncTypeArray[index].Value = Measurements.BluetoothEnums.MarkerFunctionType.Off;
            }
        }



        public override void MarkerAllOff()
        {
            // Every marker function is cleared as well, so a marker turned on again later has no
            // band function.
            base.MarkerAllOff();
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerFuncTypeArray[i].Value = BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.Off;
            }
        }

        public override double GetMarkerXIndex(int index)
        {
            return GetMarkerXIndex(index, false);
        }

        /// <summary>
        /// Returns the marker X value from marker absolute X position
        /// </summary>
        /// <param name="index">Index of the marker</param>
        /// <param name="useLastTraceValue">Not used.</param>
        /// <returns>Returns the marker X value from marker absolute X position</returns>
        public double GetMarkerXIndex(int index, bool useLastTraceValue)
        {
            // Maps absolute x linearly onto indices 0 to points−1 across the trace window, using
            // only the length of traceX. Example: spectrum center 1 GHz, span 10 MHz and 1001
            // points give left 995 MHz. A marker at 1.002 GHz then gives 1000 / 10e6 × 7e6 = 700.
            double[] traceX = GetMarkerXValues(index);
            double value = 0;
            double markerAbsXPos = GetMarkerAbsXPosition(index);

            if (double.IsNaN(markerAbsXPos)) 
            {
                // Some of the buffers are all 0 or NaN.
                return 0;
            }

            double left, right, cf, span;
            switch (GetMarkerTrace(index))
            {
                case (int) MarkerTrace.RfEnvelope:
                    left = 0;
                    right = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                    cf = right / 2;
                    break;
                case (int) MarkerTrace.RfSpectrum:
                    cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    left = cf - span / 2;
                    right = cf + span / 2;
                    break;
                default:
                    return 0;
            }

            // A marker exactly on the left edge returns 0 directly; this also avoids 0 × infinity
            // = NaN when the window width is zero.
            if (markerAbsXPos != left)
            {
                value = (traceX.Length - 1) / (right - left) * (markerAbsXPos - left);
            }
            return value;
        }

        /// <summary>
        /// Example: left 995 MHz, span 10 MHz and 1001 points give a 10 kHz spacing, so index 700
        /// maps to 1.002 GHz. An unknown trace, or fewer than two points, returns 0.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            int numPoints;
            double left, span;
            switch (GetMarkerTrace(markerIndex))
            {
                case (int) MarkerTrace.RfEnvelope:
                    left = 0;
                    span = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value.Length;
                    break;
                case (int) MarkerTrace.RfSpectrum:
                    span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    // For the spectrum trace the first point here is the span's left edge, so
                    // this is the inverse of GetMarkerXIndex.
                    left = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - span / 2;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
                    break;
                default:
                    return 0;
            }

            if (numPoints > 1)
            {
                double delta = span / (numPoints - 1);
                return left + delta * xIndex;
            }
            return 0;
        }

        /// <summary>
        /// An unknown trace yields a one-element, zero-valued buffer rather than an empty one, so
        /// the empty-length checks in callers do not reject it.
        /// </summary>
        private SAListValue<float> GetMarkerYValues(int index)
        {
            switch (GetMarkerTrace(index))
            {
                case (int)MarkerTrace.RfEnvelope:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value;
                case (int)MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value;
                default:
                    return new SAListValue<float>(new float[1]);
            }
        }

        /// <summary>
        /// The array is sized to the selected trace's point count, and an unknown trace gives an
        /// empty array. GetMarkerXIndex reads only its length.
        /// </summary>
        private double[] GetMarkerXValues(int index)
        {
            int numPoints;
            double left;
            double span;
            switch (GetMarkerTrace(index))
            {
                case (int) MarkerTrace.RfEnvelope:
                    left = 0;
                    span = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;

                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value.Length;
                    break;
                case (int) MarkerTrace.RfSpectrum:
                    span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    left = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - span / 2;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
                    break;
                default:
                    return new double[0];
            }

            var x = new double[numPoints];

            if (numPoints > 1)
            {
                x[0] = left;
                for (int i = 1; i < x.Length; i++)
                {
                    x[i] = i * left;
                }
            }
            return x;
        }

         
        /// <summary>
        /// Gets the marker Y value reported over SCPI.
        /// </summary>
        /// <param name="index">Marker index for which Marker Y value should read.</param>
        /// <returns>Marker Y value.</returns>
         
        public override double GetMarkerScpiY(int index)
        {
            // With the function Off, an absolute marker reports its trace value and a delta marker
            // reports its value minus its reference marker's value, both taken from
            // GetMarkerAbsYPosition. Any other marker type gives NaN.
            SAListValue<float> yValues = GetMarkerYValues(index);
            if (m_markerFuncTypeArray[index].Value.Equals(Measurements.BluetoothEnums.MarkerFunctionType.Off))
            {
                var markerType = this.GetMarkerType(index);
                if (markerType.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Absolute))
                {
                    return GetMarkerAbsYPosition(index);
                }

                markerType = this.GetMarkerType(index);
                if (markerType.Equals(BriroDor.Measurements.MarkerDepInfos.MarkerType.Delta))
                {
                    // Reference numbers are 1-based, so reference 1 maps to index 0.
                    int ref_index = GetMarkerReference(index) - 1;
                    double deltaA = GetMarkerAbsYPosition(index);
                    double deltaB = GetMarkerAbsYPosition(ref_index);
                    return deltaA - deltaB;
                }

                return Double.NaN;
            }

            SAListValue<float> tmaArray = yValues;
            // The band-function path applies the same validity checks as GetMarkerAbsYPosition
            // before computing.
            if ((!GetMarkerState(index)) || (tmaArray.Length == 0))
            {
                return Double.NaN;
            }

            if ((!MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), CenterFrequency.Value, Span.Value)) ||
               (!MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), CenterFrequency.Value, Span.Value)) ||
               (m_dirtyFlag.Value))
            {
                return Double.NaN;
            }

            double correctionValue = 0;
            double average = 0;
            double result = 0;

            CalculateMarkerFunctionY(index, out result, out average, out correctionValue);

            return result;
        }

        /// <summary>
        /// Reads under DataObject.SyncRoot, so a delta pair is read consistently with other holders
        /// of that lock. Any type other than Absolute is treated as a delta: the marker's x minus
        /// its reference marker's x.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            double value;
            lock (DataObject.SyncRoot)
            {
                if (this.GetMarkerType(index) == MarkerType.Absolute)
                {
                    value = GetMarkerAbsXPosition(index);
                }
                else
                {
                    int ref_index = GetMarkerReference(index) - 1;
                    value = GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(ref_index);
                }
            }
            return value;
        }

        /// <summary>
        /// Decides the span of the marker when the marker function type is changed.
        /// </summary>
        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int index = m_markerFuncTypeArray.FindIndex(sender);
            // When the previous function was Off, the band span starts at 5% of the display span;
            // for example, a 10 MHz span gives a 500 kHz band.
            if (m_markerFuncTypeArray[index].PreviousValue.Equals(Measurements.BluetoothEnums.MarkerFunctionType.Off))
            {
                m_bandSpanArray[index].Value = Span.Value * 0.05;
            }

            // An active function forces the marker on, absolute and on the spectrum trace. Each
            // write happens only when the value differs. A trace change here also passes through
            // the trace handler registered in InitializeEvents, which resets the marker to its
            // default position.
            if (!m_markerFuncTypeArray[index].Value.Equals(Measurements.BluetoothEnums.MarkerFunctionType.Off))
            {
                MarkerStateDataArray[index].Value = true;
                if (GetMarkerType(index) != BriroDor.Measurements.MarkerDepInfos.MarkerType.Absolute)
                {
                    MarkerTypeDataArray[index].Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Absolute;
                }

                if (((MarkerTrace)MarkerTraceDataArray[index].Value) != MarkerTrace.RfSpectrum)
                {
                    MarkerTraceDataArray[index].Value = MarkerTrace.RfSpectrum;
                }
            }
        }

        /// <summary>
        /// Handles a touch or change of the marker's band span.
        /// </summary>
        private void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandSpanArray.FindIndex(sender);
            GetMarkerState(index);
        }

        /// <summary>
        /// Sets marker absolute X position and marker's span when the right side of marker is touched &/or changed.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            // Ignored for markers that are off or have no function. The left edge comes from the
            // current marker x and band span, so it stays fixed while the right edge moves.
            // Example: left 2.439 GHz and a new right edge of 2.443 GHz move the marker to 2.441
            // GHz with a 4 MHz span.
            int index = m_bandRightArray.FindIndex(sender);
            if (!GetMarkerState(index)) { return; }
            if (GetMarkerFunctionType(index) == BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.Off) { return; }

            double bandRight = m_bandRightArray[index].Value;
            double bandLeft = GetBandLeft(index);
            // A right edge below the left edge is clamped to it, which gives a zero band span.
            if (bandRight < bandLeft)
            {
                // To set marker span to its lower possible value.
                m_bandRightArray[index].Value = bandLeft;
                bandRight = bandLeft;
            }

            SetMarkerAbsXPosition(index, (bandLeft + bandRight) / 2.0);
            m_bandSpanArray[index].Value = bandRight - bandLeft;
        }

        /// <summary>
        /// Sets marker absolute X position and marker's span when the left side of marker is touched &/or changed.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            // Mirror of the right-edge handler: the right edge stays fixed, a left edge beyond it
            // is clamped, and the marker is recentered with the new span.
            int index = m_bandLeftArray.FindIndex(sender);
            if (!GetMarkerState(index))
            {
                return;
            }

            if (GetMarkerFunctionType(index) == BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.Off)
            {
                return;
            }
            double bandRight = GetBandRight(index);
            double bandLeft = m_bandLeftArray[index].Value;
            if (bandLeft > bandRight)
            {
                // To set marker span to its lower possible value.
                m_bandLeftArray[index].Value = bandRight;
                bandLeft = bandRight;
            }

            SetMarkerAbsXPosition(index, (bandLeft + bandRight) / 2.0);
            m_bandSpanArray[index].Value = bandRight - bandLeft;
        }

        /// <summary>
        /// Returns band Span 
        /// </summary>
        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// Returns marker band right value.
        /// </summary>
        public double GetBandRight(int index)
        {
            // Derived from marker x and band span, not from m_bandRightArray; for example, x 2.44
            // GHz with a 1 MHz band gives 2.4405 GHz. NaN when the marker is off.
            return GetMarkerState(index) ? (GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2.0) : Double.NaN;
        }

        /// <summary>
        /// Returns marker band left value.
        /// </summary>
        public double GetBandLeft(int index)
        {
            // Derived the same way as the right edge: x 2.44 GHz with a 1 MHz band gives 2.4395
            // GHz. NaN when the marker is off.
            return GetMarkerState(index) ? (GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2.0) : Double.NaN;
        }


        /// <summary>
        /// Returns marker function type value.
        /// </summary>
        public BriroDor.Measurements.BluetoothEnums.MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (BriroDor.Measurements.BluetoothEnums.MarkerFunctionType)m_markerFuncTypeArray[index].Value;
        }


        /// <summary>
        /// Calculates marker function result value, average value and correction value.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            // The noise-bandwidth factor is chosen in order: the fixed FFT factor, then the table
            // entry for the exact RBW, then the default.
            double normFactor;
            if (m_measmethod.Value.Equals(BriroDor.Measurements.BluetoothEnums.MeasureMethod.FFT))
            {
                normFactor = FFT_NORMFACTOR_GAUSSIAN;
            }
            else if (m_noiseTable.Contains(m_rbw.Value))
            {
                normFactor = Convert.ToDouble(m_noiseTable[m_rbw.Value]);
            }
            else
            {
                normFactor = NOISEBW_FACTOR_DEFAULT;
            }
            // Example: with normFactor 1.06 and RBW 100 kHz, noiseBW is 106 kHz.
            double noiseBW = normFactor * m_rbw.Value;
            var resultY = GetMarkerYValues(index);

            SAListValue tmaResultY = resultY;
            // The point count passed on is the FftPoints parameter, not the length of the trace
            // buffer.
            int numOfPoints = m_sweepPoints.Value;
            bool fftMeasurement = m_measmethod.Value.Equals(BriroDor.Measurements.BluetoothEnums.MeasureMethod.FFT);

            switch ((BriroDor.Measurements.BluetoothEnums.MarkerFunctionType)m_markerFuncTypeArray[index].Value)
            {
                case BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.Noise:
                    // Only the noise function also uses VBW, sweep time and the detector; all
                    // three functions average as RMS voltage around the marker x over the band
                    // span.
                    FreqDomainMarkerFunctionCalculation.MarkerNoise(tmaResultY, fftMeasurement,
                        CenterFrequency.Value, Span.Value, m_rbw.Value, noiseBW,
                        m_vbw.Value, m_sweepTime.Value, numOfPoints,
                        (BriroDor.Types.Detector)m_detector.Value, BriroDor.Types.AverageType.RmsVoltage,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out correction, out result);
                    return;
                case BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.BandPower:
                    FreqDomainMarkerFunctionCalculation.BandPower(tmaResultY,
                        CenterFrequency.Value, Span.Value, noiseBW, numOfPoints,
                        BriroDor.Types.AverageType.RmsVoltage,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out result);
                    // Band power and band density produce no correction term, so correction is set
                    // to 0 to satisfy the out parameter.
                    correction = 0;
                    return;
                case BriroDor.Measurements.BluetoothEnums.MarkerFunctionType.BandDensity:
                    FreqDomainMarkerFunctionCalculation.BandDensity(tmaResultY,
                        CenterFrequency.Value, Span.Value,
                        noiseBW, numOfPoints,
                        BriroDor.Types.AverageType.RmsVoltage,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out result);
                    correction = 0;
                    return;
                default:
                    // Both callers return early when the function is Off, so this is reached only
                    // for function values outside the three handled here.
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }


        /// <summary>
        /// Matches the peak-search methods below, each of which takes a 1-based marker number.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);

        internal void MarkerMax(int scpiIndex)
        {
            // Turns the marker on if needed. The marker's trace value also serves as the index
            // into ResultTraceArray.
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameterArray<float> resultTrace = _dataDictionary.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            // Returns without moving anything when the entry is missing or is not a float trace
            // array, since the as-cast then yields null.
            if (resultTrace == null) { return; }

            int markerTrace = GetMarkerTrace(index);
            SAListValue<float> yValues = resultTrace[GetMarkerTrace(index)].Value;
            if (yValues.Length == 0) { return; }

            float maxValue = float.MinValue;
            int xIndex = -1;

            for (int i = 0; i < yValues.Length; i++)
            {
                // The strict comparison keeps the earliest of several equal peaks.
                if (yValues[i] > maxValue)
                {
                    maxValue = yValues[i];
                    xIndex = i;
                }
            }

            // xIndex stays -1 only when no point exceeds float.MinValue, as with an all-NaN trace;
            // the marker then stays put.
            if (xIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = xIndex;
            }
        }

        internal void MarkerNextLower(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameterArray<float> resultTrace = _dataDictionary.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            if (resultTrace == null) { return; }

            if (Double.IsNaN(GetMarkerXIndex(index))) { return; }

            int markerTrace = GetMarkerTrace(index);
            SAListValue<float> yValues = resultTrace[GetMarkerTrace(index)].Value;
            if (yValues.Length == 0) { return; }

            // Next lower finds the highest point strictly below the current level, anywhere on the
            // trace; with none, or with the marker outside the trace, the marker stays.
            int currentIndex = (int)GetMarkerXIndex(index);
            if (currentIndex < 0 || currentIndex >= yValues.Length) { return; }
            // Example: levels [-10, -3, -7, -3, -20] with the marker at index 1 (-3) move it to
            // index 2 (-7).
            float peakInThisDirection = yValues[currentIndex];
            float maxValue = float.MinValue;
            int xIndex = -1;

            for (int i = 0; i < yValues.Length; i++)
            {
                if ((yValues[i] < peakInThisDirection) && (yValues[i] > maxValue))
                {
                    maxValue = yValues[i];
                    xIndex = i;
                }
            }

            if (xIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = xIndex;
            }
        }

        internal void MarkerNextLeft(int scpiIndex)
        {
            // Moves to the highest point strictly left of the current index, with the first of
            // equal peaks winning. For the levels above with the marker at index 3, it moves to
            // index 1. At index 0 the loop is empty and the current index is written back.
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameterArray<float> resultTrace = _dataDictionary.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            if (resultTrace == null) { return; }

            if (Double.IsNaN(GetMarkerXIndex(index))) { return; }

            int markerTrace = GetMarkerTrace(index);
            SAListValue<float> yValues = resultTrace[GetMarkerTrace(index)].Value;
            if (yValues.Length == 0) { return; }

            float maxValue = float.MinValue;
            int xIndex = (int)GetMarkerXIndex(index);

            for (int i = 0; i < (int)GetMarkerXIndex(index); i++)
            {
                if (yValues[i] > maxValue)
                {
                    maxValue = yValues[i];
                    xIndex = i;
                }
            }

            MarkerXIndexDataArray[index].Value =xIndex ;
        }

        internal void MarkerNextRight(int scpiIndex)
        {
            // Moves to the highest point strictly right of the current index. For the levels above
            // with the marker at index 1, it moves to index 3. At the last index the loop is empty
            // and the current index is written back.
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameterArray<float> resultTrace = _dataDictionary.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            if (resultTrace == null) { return; }

            if (Double.IsNaN(GetMarkerXIndex(index))) { return; }

            int markerTrace = GetMarkerTrace(index);
            SAListValue<float> yValues = resultTrace[GetMarkerTrace(index)].Value;
            if (yValues.Length == 0) { return; }

            float maxValue = float.MinValue;
            int xIndex = (int)GetMarkerXIndex(index);

            for (int i = xIndex + 1; i < yValues.Length; i++)
            {
                if (yValues[i] > maxValue)
                {
                    maxValue = yValues[i];
                    xIndex = i;
                }
            }

            MarkerXIndexDataArray[index].Value = xIndex;
        }

        internal void MarkerMin(int scpiIndex)
        {
            // Mirror of MarkerMax: the first lowest point wins, and -1 remains only when no point
            // is below float.MaxValue, such as with an all-NaN trace.
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            SAListParameterArray<float> resultTrace = _dataDictionary.SafeGet("ResultTraceArray") as SAListParameterArray<float>;
            if (resultTrace == null) { return; }

            int markerTrace = GetMarkerTrace(index);

            SAListValue<float> yValues = resultTrace[GetMarkerTrace(index)].Value;
            if (yValues.Length == 0) { return; }

            float minValue = float.MaxValue;
            int xIndex = -1;

            for (int i = 0; i < yValues.Length; i++)
            {
                if (yValues[i] < minValue)
                {
                    minValue = yValues[i];
                    xIndex = i;
                }
            }

            if (xIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = xIndex;
            }
        }

        internal void MarkerPkToPk(int scpiIndex)
        {
            // Does nothing while CoupleMarkers is true.
            IBooleanParameter opticalErrorCoupling = _dataDictionary["CoupleMarkers"] as IBooleanParameter;
            if ((opticalErrorCoupling != null) && (opticalErrorCoupling.Value))
            {
                // Do-Nothing 
                return;
            }

            int index = scpiIndex - 1;
            // Makes the marker a delta and ensures its reference is on. The marker then goes to
            // the trace minimum and the reference to the maximum, so the delta reads peak to peak.
            // MarkerMin and MarkerMax take 1-based numbers, hence the +1 on each index.
            MarkerTypeDataArray[index].Value = MarkerType.Delta;

            int ref_index = GetMarkerReference(index) - 1;
            if (!GetMarkerState(ref_index))
            {
                MarkerStateDataArray[ref_index].Value = true;
            }

            MarkerMin(index + 1);

            MarkerMax(ref_index + 1);
        }
    }
}
