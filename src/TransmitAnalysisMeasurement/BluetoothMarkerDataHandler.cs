/*
 * Manages the markers on three Bluetooth result traces (RF spectrum, RF envelope and demod
 * waveform), keeping each marker's X stepping, default position and Y readout in line with the
 * trace it sits on. InitializeLocal pulls parameters from the data dictionary, and
 * InitializeEvents then hooks handlers for marker function type, band edges, trace choice and
 * radio standard; the hookups read fields that InitializeLocal fills. With the function Off, a Y
 * readout samples the trace at the marker's rounded X index. With a function on, the spectrum
 * trace and the band around X go to FreqDomainMarkerFunctionCalculation for noise, band power or
 * band density. The internal peak-search methods take 1-based SCPI marker numbers and move a
 * marker by writing a point index into MarkerXIndexDataArray.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using RelativeStepProvider = BriroDor.Measurements.TransmitAnalysisMeasurement.ParameterStateFactory.RelativeStepProvider;
using Convert = System.Convert;
using Math = System.Math;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Adds per-marker function types and band edges to MarkerDataHandlerBase, and maps absolute X
    /// to a point index using the span or duration of the marker's trace.
    /// </summary>
    public class BluetoothMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Bound to "DirtyMarker"; while it is true, every function-based Y readout returns NaN
        /// instead of a computed value.
        /// </summary>
        private IBooleanParameter m_dirtyFlag;

        /// <summary>
        /// Per-marker function type. Any value other than Off sends Y readouts through
        /// CalculateMarkerFunctionY and ties the marker to the RF spectrum trace.
        /// </summary>
        private IEnumParameterArray m_markerFuncTypeArray;
        /// <summary>
        /// Band width per marker. The band edges are not stored on their own; GetBandLeft and
        /// GetBandRight rebuild them as X minus or plus half this span.
        /// </summary>
        private IDoubleParameterArray m_bandSpanArray;
        /// <summary>
        /// The band-edge handlers write to this array and the left-edge array only to clamp a
        /// crossed edge. All reads go through GetBandRight and GetBandLeft.
        /// </summary>
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        /// <summary>
        /// A marker's X parameter gets its step provider, RPG provider and unit suffix swapped by
        /// UpdateXArrayFromMarkerTrace when the marker moves to another trace.
        /// </summary>
        private IDoubleParameterArray m_markerXArray;
        private IDoubleParameterArray m_markerAbsXArray;

        /// <summary>
        /// Resolution bandwidth from "ActualRfSpectrumRBW". It scales the noise bandwidth and is
        /// the key for the noise-factor table.
        /// </summary>
        private IDoubleParameter m_rbw;
        /// <summary>
        /// Local parameter fixed at 5e7 rather than read from the data dictionary. It is passed to
        /// the noise marker calculation as the video bandwidth.
        /// </summary>
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IIntParameter m_sweepPoints;
        /// <summary>
        /// Local parameter set to FFT. This makes CalculateMarkerFunctionY use
        /// FFT_NORMFACTOR_GAUSSIAN and pass true as the FFT flag to MarkerNoise.
        /// </summary>
        private IEnumParameter m_sweepTypeUI;
        /// <summary>
        /// Local detector fixed at Normal, passed only to the noise marker calculation.
        /// </summary>
        private IEnumParameter m_detector;

        /// <summary>
        /// Maps an RBW value to a Gaussian noise-bandwidth factor. Keys are matched exactly against
        /// the current RBW double, and a missing key falls back to NOISEBW_FACTOR_DEFAULT.
        /// </summary>
        private Hashtable m_noiseTable;
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Noise bandwidth is this factor times RBW. For example, an RBW of 100 kHz on the FFT path
        /// gives 105.59 kHz.
        /// </summary>
        private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;

        /// <summary>
        /// Number of markers that RadioStdChanged walks. It is separate from the markerCount passed
        /// to the constructor.
        /// </summary>
        public const int MARKER_NUM = 12;

        /// <summary>
        /// Radio standard. EDR disables the demod-waveform trace choice for every marker.
        /// </summary>
        private IEnumParameter m_radio;

        /// <summary>
        /// Step and RPG providers for markers on the RF envelope trace, both built on
        /// "XScalePerDivision_RF" with different factors.
        /// </summary>
        private RelativeStepProvider m_RfEnvelopeStepProvider;
        private RelativeStepProvider m_RfEnvelopeRpgProvider;

        /// <summary>
        /// Step and RPG providers for markers on the RF spectrum trace, both built on "Span". The
        /// RPG factor is a tenth of the step factor.
        /// </summary>
        private RelativeStepProvider m_RfSpectrumStepProvider;
        private RelativeStepProvider m_RfSpectrumRpgProvider;

        /// <summary>
        /// Step and RPG providers for markers on the demod waveform trace, built on
        /// "XScalePerDivision_Demod".
        /// </summary>
        private RelativeStepProvider m_DemodWaveformStepProvider;
        private RelativeStepProvider m_DemodWaveformRpgProvider;


        public BluetoothMarkerDataHandler(int markerCount, IDataDictionary dd)
            : base(markerCount, dd)
        {
        }

        /// <summary>
        /// Looked up on every access rather than cached in InitializeLocal. Because it is virtual,
        /// a derived handler can supply a different parameter.
        /// </summary>
        protected virtual IDoubleParameter m_centerFrequency
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency"); }
        }

        /// <summary>
        /// Looked up on every access like m_centerFrequency. It is the analyzer span used for
        /// band-edge limits and the default band span.
        /// </summary>
        protected virtual IDoubleParameter m_span
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Span"); }
        }

        /// <summary>
        /// Runs the base set-up first, then binds data-dictionary parameters and creates the local
        /// fixed-value ones. Each RelativeStepProvider pair gets a factor and the key of the
        /// parameter it scales from.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(CBluetoothNames.MarkerFunctionType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandLeft);
            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("BTModeAcqTime");
            m_markerXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            // Created here rather than fetched, so only this class sets the acquisition technique
            // used in the noise-factor choice.
            m_sweepTypeUI = new EnumParameter<AcquisitionTech>(true, null) { Value = AcquisitionTech.FFT };
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
            m_detector = new EnumParameter<Detector>(true, null) { Value = Detector.Normal };
            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("ActualRfSpectrumRBW");
            m_vbw = new DoubleParameter { Value = 5e7 };
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            // The platform database entry is cast directly, so a value of any other type makes
            // initialization throw.
            m_noiseTable =
                (Hashtable)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["RbwGaussianNoiseBwFactor"];
            m_radio = _dataDictionary.SafeGet<IEnumParameter>("RadioMode");


            // Step and RPG pairs differ only in factor. For example, the spectrum pair uses 0.01
            // and 0.001 of "Span".
            m_RfSpectrumStepProvider = new RelativeStepProvider(0.01, "Span",
                _dataDictionary);
            m_RfSpectrumRpgProvider = new RelativeStepProvider(0.001, "Span",
                _dataDictionary);
            m_RfEnvelopeStepProvider = new RelativeStepProvider(0.1,
                "XScalePerDivision_RF", _dataDictionary);
            m_RfEnvelopeRpgProvider = new RelativeStepProvider(0.05,
                "XScalePerDivision_RF", _dataDictionary);
            m_DemodWaveformStepProvider = new RelativeStepProvider(0.1,
                "XScalePerDivision_Demod", _dataDictionary);
            m_DemodWaveformRpgProvider = new RelativeStepProvider(0.05,
                "XScalePerDivision_Demod", _dataDictionary);
        }

        /// <summary>
        /// Each band array is hooked for both change and data-touched. Re-entering the same edge
        /// value still runs its handler, which recenters X and rewrites the span.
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
            // Trace changes must turn off incompatible marker functions and swap X stepping, so
            // they go through MarkerTraceValueChanged.
            _eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
            _eventConnectionManager.Add(m_radio, RadioStdChanged);
        }

        /// <summary>
        /// When EDR is selected, any marker on the demod waveform is first moved to the RF envelope
        /// and then the demod choice is disabled with a message. This leaves no marker on a
        /// disabled trace. For any other standard, the demod choice is re-enabled for all
        /// MARKER_NUM markers.
        /// </summary>
        private void RadioStdChanged(object sender, EventArgs args)
        {

            if ((BtModeStateFactory.RadioStd)m_radio.Value == BtModeStateFactory.RadioStd.EDR)
            {
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    IEnumParameter enumParameterTrace = MarkerTraceDataArray[i];
                    EnumMemberInfo enumMemberInfo =
                        enumParameterTrace.GetEnumMemberInfo(MarkerTrace.DemodWaveform);
                    // The move happens before the member is disabled, so the marker's current
                    // value is always an enabled choice.
                    if ((MarkerTrace)enumParameterTrace.Value == MarkerTrace.DemodWaveform)
                    {
                        enumParameterTrace.Value = MarkerTrace.RfEnvelope;
                    }
                    enumMemberInfo.Enabled = false;
                    enumMemberInfo.DisabledErrorMessage =
                        "Demod trace Not available with EDR radio";
                }
                
            }
            else
            {
                // Only Enabled is reset. The disabled message stays set on the member.
                for (int i = 0; i < MARKER_NUM; i++)
                {
                    IEnumParameter enumParameterTrace = MarkerTraceDataArray[i];
                    EnumMemberInfo enumMemberInfo =
                        enumParameterTrace.GetEnumMemberInfo(MarkerTrace.DemodWaveform);
                    enumMemberInfo.Enabled = true;
                }
                
            }
        }

        /// <summary>
        /// Marker functions need the RF spectrum trace. A marker with a function on that moves to
        /// another trace has its function switched Off, then gets its X stepping and position
        /// updated for the new trace.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTraceDataArray.FindIndex(sender);
            
                
            if (
                m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off) == false
                && ((MarkerTrace)MarkerTraceDataArray[index].Value).Equals(MarkerTrace.RfSpectrum) == false)
            {
                m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
            }
            UpdateXArrayFromMarkerTrace(index);
        }

        /// <summary>
        /// A delta marker is first turned back to Normal. The step provider, RPG provider and unit
        /// suffix are swapped only when the trace actually differs from its previous value. The
        /// marker is then always placed at its trace's default position.
        /// </summary>
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            IEnumParameter enumPara = MarkerTraceDataArray[index];
            MarkerTrace value = (MarkerTrace)enumPara.Value;
            // Setting the type here fires the type-change handler before the trace-specific
            // settings are applied.
            if (GetMarkerType(index) == MarkerType.Delta)
            {
                MarkerTypeDataArray[index].Value = MarkerType.Normal;
            }
            switch (value)
            {
            case MarkerTrace.RfSpectrum:
                // Comparing with PreviousValue skips reassigning the same providers when the trace
                // value did not really change.
                if ((MarkerTrace)enumPara.PreviousValue != MarkerTrace.RfSpectrum)
                {
                    m_markerXArray[index].StepProvider = m_RfSpectrumStepProvider;
                    m_markerXArray[index].RpgProvider = m_RfSpectrumRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "Hz";
                }
                break;
            case MarkerTrace.RfEnvelope:
                if ((MarkerTrace)enumPara.PreviousValue != MarkerTrace.RfEnvelope)
                {
                    m_markerXArray[index].StepProvider = m_RfEnvelopeStepProvider;
                    m_markerXArray[index].RpgProvider = m_RfEnvelopeRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "s";
                }
                break;
            case MarkerTrace.DemodWaveform:
                if ((MarkerTrace)enumPara.PreviousValue != MarkerTrace.DemodWaveform)
                {
                    m_markerXArray[index].StepProvider = m_DemodWaveformStepProvider;
                    m_markerXArray[index].RpgProvider = m_DemodWaveformRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "s";
                }
                break;
            }
            // Runs even when the trace did not change, so every call recenters the marker. For
            // example, a marker on a 1 ms envelope goes to 0.5 ms.
            SetMarkerAbsXPosition(index, DefaultPositionForMarker(index), true);
        }

        /// <summary>
        /// SelectedMarker is 1-based, so marker 3 maps to index 2.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return DefaultPositionForMarker(SelectedMarker.Value - 1);
        }

        /// <summary>
        /// Time traces default to half their duration, for example a "DemodTime" of 400 µs gives
        /// 200 µs. The RF spectrum, and any unknown trace value, defaults to the center frequency.
        /// </summary>
        private double DefaultPositionForMarker(int markerIndex)
        {
            switch ((MarkerTrace)GetMarkerTrace(markerIndex))
            {
                case MarkerTrace.RfEnvelope:
                    return _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value / 2;
                case MarkerTrace.DemodWaveform:
                    return _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value / 2;
                case MarkerTrace.RfSpectrum:
                default:
                    return _dataDictionary.SafeGet<IFrequencyParameter>(
                        "Center Frequency").Value;
            }
        }

        /// <summary>
        /// Runs the base handling first. A marker that becomes Delta then has its function forced
        /// Off, the counterpart of MarkerFuncTypeValueChanged forcing Normal when a function turns
        /// on. The two settings never stay on together.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int index = MarkerTypeDataArray.FindIndex(sender);
            if  (GetMarkerType(index) == MarkerType.Delta)
            {
                m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
            }
        }

        /// <summary>
        /// Besides the base turn-off, every marker function is reset to Off, so re-enabling a
        /// marker later shows a plain trace readout.
        /// </summary>
        public override void MarkerAllOff()
        {
            base.MarkerAllOff();
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerFuncTypeArray[i].Value = MarkerFunctionType.Off;
            }
        }

        /// <summary>
        /// A negative index returns NaN, which covers a delta reference of 0 after its 1-based
        /// value is reduced by one. With the function Off, the marker must be on and the trace
        /// non-empty. X must pass HelperFunctions.IsInTheFrequencyRange against the trace's center
        /// and span, and the Y value is then read at the rounded point index. With a function on,
        /// the band edges must lie within the analyzer span and the dirty flag must be clear before
        /// CalculateMarkerFunctionY supplies the result.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (index < 0) { return double.NaN; }
            double center;
            double start;
            double stop;
            double span;
            float[] yArray = GetMarkerYValues(index);

            double xPosition;
            double xIndex;
            double yPosition;
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                if (GetMarkerState(index) == false || yArray.Length == 0)
                    return double.NaN;
                // Time traces run from 0 to their full duration, so their center is half the
                // duration. The spectrum is centered on "Center Frequency" with width "Span".
                switch ((MarkerTrace)GetMarkerTrace(index))
                {
                    case MarkerTrace.RfEnvelope:
                        center = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value / 2;
                        span = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
                        break;
                    case MarkerTrace.DemodWaveform:
                        center = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value / 2;
                        span = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                        break;
                    case MarkerTrace.RfSpectrum:
                        center = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                        break;
                    default:
                        return double.NaN;
                }
                start = center - span / 2;
                stop = center + span / 2;
                xPosition = GetMarkerAbsXPosition(index);
                xIndex = GetMarkerXIndex(index);
                // The range check comes before indexing. This matters because GetMarkerXIndex does
                // not clamp, and an out-of-range X would give an index outside the array.
                if (HelperFunctions.IsInTheFrequencyRange(xPosition, center, span))
                {
                    // Worked case: a center of 2.44 GHz, a span of 10 MHz and 1001 points with X
                    // at 2.441 GHz give an index of 1000 × 6 MHz / 10 MHz = 600, so yArray[600] is
                    // returned.
                    yPosition = Convert.ToDouble(yArray[(int)Math.Round(xIndex)]);
                }
                else
                {
                    yPosition = double.NaN;
                }
            }
            else
            {
                SAListValue ySaListValue = new SAListValue(yArray);
                if (GetMarkerState(index) == false || ((ListValue)ySaListValue).Length == 0)
                    return double.NaN;

                // Limits for band left, band right and band span
                if (!(HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) &&
                        HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value)) ||
                        m_dirtyFlag.Value)
                {
                    return double.NaN;
                }
                double average = 0;
                double result=0;
                double correction=0;

                // Only the result is used. The average and correction outputs are discarded.
                CalculateMarkerFunctionY(index, out result, out average, out correction);

                yPosition = result;
            }
            return yPosition;
        }

        /// <summary>
        /// The single-argument form passes false for useLastTraceValue.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            return GetMarkerXIndex(index, false);
        }

        /// <summary>
        /// Converts the marker's absolute X into a fractional point index as (N−1)·(X−start)/span,
        /// where N is the trace length. A NaN X, an X equal to start, or an unknown trace all give
        /// 0.0. For an envelope of 1 ms with 501 points, X = 0.25 ms gives 500 × 0.25 = 125.
        /// </summary>
        public double GetMarkerXIndex(int index, bool useLastTraceValue)
        {
            double[] xArray = GetMarkerXValues(index);
            double retVal = 0.0;
            double xPosition = GetMarkerAbsXPosition(index);
            if (double.IsNaN(xPosition))
            {
                return 0.0;
            }
            double start;
            double stop;
            double span;
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.RfEnvelope:
                    start = 0.0;
                    span = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
                    stop = span / 2;
                    break;
                case MarkerTrace.DemodWaveform:
                    start = 0.0;
                    span = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                    stop = span / 2;
                    break;
                case MarkerTrace.RfSpectrum:
                    stop = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    start = stop - span / 2;
                    break;
                default:
                    return 0.0;
            }
            if (xPosition != start)
            {
                // The result is not clamped to 0…N−1. Callers that index a trace with it either
                // range-check X first or truncate it.
                retVal = (xArray.Length - 1) * (xPosition - start) / span;
            }
            return retVal;
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex: start + xIndex · span/(N−1), where stop holds the full span
        /// or duration rather than an end point. For a 10 MHz span at 2.44 GHz with 1001 points,
        /// index 600 maps to 2.435 GHz + 600 × 10 kHz = 2.441 GHz.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            int length;
            double start;
            double stop;
            switch ((MarkerTrace)GetMarkerTrace(markerIndex))
            {
                case MarkerTrace.RfEnvelope:
                    start = 0.0;
                    stop = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value).Length;
                    break;
                case MarkerTrace.RfSpectrum:
                    start = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    stop = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    start = start - stop / 2;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value).Length;
                    break;
                case MarkerTrace.DemodWaveform:
                    start = 0.0;
                    stop = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("DemodWaveform").Value).Length;
                    break;
                default:
                    return 0.0;
            }
            // With one point or none, the step span/(N−1) would divide by zero, so 0.0 is returned
            // instead.
            if (length <= 1)
            {
                return 0.0;
            }
            double xDelta = stop / (double)(length - 1);
            return start + xDelta * xIndex;
        }

        /// <summary>
        /// Chooses the float trace that matches the marker's trace. An unknown trace gives an empty
        /// array, which every Y readout turns into NaN.
        /// </summary>
        private float[] GetMarkerYValues(int index)
        {
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.RfEnvelope:
                    {
                        SAListParameter<float> rfEnvelopefParameter =
                            _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
                        return (float[])((ListValue)rfEnvelopefParameter.Value).ToArray();
                    }
                case MarkerTrace.RfSpectrum:
                    {
                        SAListParameter<float> spectrumfParameter =
                            _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace");
                        return (float[])((ListValue)spectrumfParameter.Value).ToArray();
                    }
                case MarkerTrace.DemodWaveform:
                    {
                        var demodTraceParam =
                            _dataDictionary.SafeGet<SAListParameter<float>>("DemodWaveform");
                        return (float[])((ListValue)demodTraceParam.Value).ToArray();
                    }
                default:
                    return new float[0];
            }
        }

        /// <summary>
        /// GetMarkerXIndex reads only the length of the returned array, which always equals the
        /// length of the selected trace.
        /// </summary>
        private double[] GetMarkerXValues(int index)
        {
            double start;
            double stop;
            int length;
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.RfEnvelope:
                    start = 0.0;
                    stop = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value).Length;
                    break;
                case MarkerTrace.RfSpectrum:
                    stop = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                    start = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value -
                            stop / 2;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value).Length;
                    break;
                case MarkerTrace.DemodWaveform:
                    start = 0.0;
                    stop = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                    length = ((ListValue)_dataDictionary.SafeGet<SAListParameter<float>>("DemodWaveform").Value).Length;
                    break;
                default:
                    return new double[0];
            }
            double[] array = new double[length];
            if (array.Length != 0)
            {
                array[0] = start;
                for (int i = 1; i < array.Length; i++)
                {
                    array[i] = i * start;
                }
            }
            return array;
        }

        /// <summary>
        /// The SCPI Y readout. With the function Off, a Normal marker reports its own Y, and a
        /// Delta marker reports its Y minus its reference's Y; for example, −40 dBm against −30 dBm
        /// gives −10. Any other type gives NaN. With a function on, it applies the same state,
        /// band-limit and dirty checks as GetMarkerAbsYPosition.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            float[] yArray = GetMarkerYValues(index);
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                var type = GetMarkerType(index);
                if (type.Equals(MarkerType.Normal))
                {
                    return GetMarkerAbsYPosition(index);
                }
                type = GetMarkerType(index);
                if (type.Equals(MarkerType.Delta))
                {
                    // References are stored 1-based and converted to an index here. A reference of
                    // 0 becomes −1, which GetMarkerAbsYPosition answers with NaN.
                    int reference = GetMarkerReference(index) - 1;
                    double current = GetMarkerAbsYPosition(index);
                    double referenceVal = GetMarkerAbsYPosition(reference);

                    return (current - referenceVal);
                }
                return double.NaN;
            }

            SAListValue ySaListValue = new SAListValue(yArray);
            if (GetMarkerState(index) == false || ((ListValue)ySaListValue).Length == 0)
                return double.NaN;

            // Limits for band left, band right and band span
            if (!(HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) &&
                  HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value)) ||
                m_dirtyFlag.Value)
            {
                return double.NaN;
            }
            double average = 0;
            double result=0;
            double correction=0;

            CalculateMarkerFunctionY(index, out result, out average, out correction);
            
            return result;
        }

        /// <summary>
        /// Holds DataObject.SyncRoot while reading, so both marker positions are taken under the
        /// same lock. Normal markers report their absolute X. Every other type reports the
        /// difference from its reference; for example, 2.441 GHz against 2.440 GHz gives 1 MHz.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            lock (DataObject.SyncRoot)
            {
                if (GetMarkerType(index) == MarkerType.Normal)
                {
                    return GetMarkerAbsXPosition(index);
                }

                int reference = GetMarkerReference(index) - 1;

                return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(reference);
            }
        }

        /// <summary>
        /// Leaving Off sets the band span to 5% of the analyzer span, for example 500 kHz for a 10
        /// MHz span. Any non-Off function forces the marker on, Normal and onto the RF spectrum
        /// trace. The trace change then fires MarkerTraceValueChanged, which keeps the function
        /// because the trace is now RfSpectrum and recenters X on the center frequency.
        /// </summary>
        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int index = m_markerFuncTypeArray.FindIndex(sender);
            if (m_markerFuncTypeArray[index].PreviousValue.Equals(MarkerFunctionType.Off))
            {
                m_bandSpanArray[index].Value = m_span.Value * 0.05;
            }
            if (!(m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off)))
            {
                MarkerStateDataArray[index].Value = true;
                if (GetMarkerType(index) != MarkerType.Normal)
                {
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                }
                if (!MarkerTraceDataArray[index].Value.Equals(MarkerTrace.RfSpectrum))
                {
                    MarkerTraceDataArray[index].Value = MarkerTrace.RfSpectrum;
                }
            }
        }

        /// <summary>
        /// Band edges are rebuilt from X and this span on demand by GetBandLeft and GetBandRight,
        /// so no edge array is rewritten here.
        /// </summary>
        private void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandSpanArray.FindIndex(sender);
            GetMarkerState(index);
        }

        /// <summary>
        /// Acts only for a marker that is on with a function set. The right edge is clamped to be
        /// no lower than the current left edge, then X moves to the band midpoint and the span
        /// becomes right minus left. For example, X at 2.440 GHz with a 1 MHz span has its left
        /// edge at 2.4395 GHz; setting the right edge to 2.4415 GHz gives X = 2.4405 GHz and a span
        /// of 2 MHz.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandRightArray.FindIndex(sender);

            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double bandRight = m_bandRightArray[index].Value;
                double bandLeft = GetBandLeft(index);

                // MarkerBandRight must be >= MarkerBandLeft
                if (bandRight < bandLeft)
                {
                    m_bandRightArray[index].Value = bandLeft;
                    bandRight = bandLeft;
                }

                // X is set before the span so that the derived left edge, X minus half the span,
                // ends up where it was before the change.
                SetMarkerAbsXPosition(index, (bandLeft + bandRight) / 2);
                m_bandSpanArray[index].Value = bandRight - bandLeft;
            }
        }

        /// <summary>
        /// Mirror of the right-edge handler. A left edge above the right edge is clamped to it,
        /// which leaves a zero-width band centered on the right edge.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandLeftArray.FindIndex(sender);

            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double bandRight = GetBandRight(index);
                double bandLeft = m_bandLeftArray[index].Value;

                // MarkerBandLeft must be <= MarkerBandRight
                if (bandLeft > bandRight)
                {
                    m_bandLeftArray[index].Value = bandRight;
                    bandLeft = bandRight;
                }

                SetMarkerAbsXPosition(index, (bandLeft + bandRight) / 2);
                m_bandSpanArray[index].Value = bandRight - bandLeft;
            }
        }

        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// Derived, not stored: X plus half the band span, for example 2.44 GHz + 250 kHz for a 500
        /// kHz span. A marker that is off gives NaN.
        /// </summary>
        public double GetBandRight(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// X minus half the band span, or NaN while the marker is off.
        /// </summary>
        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2;
            }
            else
            {
                return double.NaN;
            }
        }

        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return ((MarkerFunctionType)(m_markerFuncTypeArray[index].Value));
        }

        /// <summary>
        /// Picks the noise-bandwidth factor: FFT uses the fixed Gaussian normalization, and swept
        /// acquisition uses the RBW table or the 1.06 default. Noise bandwidth is that factor times
        /// RBW, so a 1 MHz RBW on the FFT path gives 1.0559 MHz. The marker's band around X then
        /// goes to the matching FreqDomainMarkerFunctionCalculation routine, and correction is zero
        /// for band power and band density.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double factor;
            if (m_sweepTypeUI.Value.Equals(AcquisitionTech.FFT))
            {
                factor = FFT_NORMFACTOR_GAUSSIAN;
            }
            else
            {
                // The Hashtable key is the boxed RBW double, so only an exactly equal RBW value
                // finds an entry.
                factor = m_noiseTable.Contains(m_rbw.Value)
                             ? Convert.ToDouble(m_noiseTable[m_rbw.Value])
                             : NOISEBW_FACTOR_DEFAULT;
            }
            double noiseBandWidth = factor * m_rbw.Value;

            float[] yArray = GetMarkerYValues(index);
            SAListValue ySaListValue = new SAListValue(yArray);

            MarkerFunctionType functionType = ((MarkerFunctionType)(m_markerFuncTypeArray[index].Value));
            switch (functionType)
            {
                case MarkerFunctionType.Noise:

                    bool flag = m_sweepTypeUI.Value.Equals(AcquisitionTech.FFT);
                    FreqDomainMarkerFunctionCalculation.MarkerNoise(ySaListValue, flag,
                                                                    m_centerFrequency.Value, m_span.Value,
                                                                    m_rbw.Value, noiseBandWidth, m_vbw.Value,
                                                                    m_sweepTime.Value,
                                                                    m_sweepPoints.Value,
                                                                    (Detector)(m_detector.Value),
                                                                    AverageType.VideoLinear,
                                                                    GetMarkerAbsXPosition(index),
                                                                    GetBandSpan(index), out average, out correction,
                                                                    out result);

                    return;
                case MarkerFunctionType.BandPower:
                    FreqDomainMarkerFunctionCalculation.BandPower(ySaListValue, m_centerFrequency.Value, m_span.Value,
                                                                  noiseBandWidth, m_sweepPoints.Value,
                                                                  AverageType.VideoLinear,
                                                                  GetMarkerAbsXPosition(index),
                                                                  GetBandSpan(index), out average, out result);
                    correction = 0;
                    return;
                case MarkerFunctionType.BandDensity:
                    FreqDomainMarkerFunctionCalculation.BandDensity(ySaListValue, m_centerFrequency.Value,
                                                                    m_span.Value,
                                                                    noiseBandWidth, m_sweepPoints.Value,
                                                                    AverageType.VideoLinear,
                                                                    GetMarkerAbsXPosition(index),
                                                                    GetBandSpan(index), out average, out result);
                    correction = 0;
                    return;
                // Callers check for Off before calling, so reaching this throws only for a
                // function type that has no case here.
                default:
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }
        /// <summary>
        /// Converts the 1-based SCPI number, turns the marker on, and moves it to the highest point
        /// of the result trace for its trace type. The strict comparison keeps the first of equal
        /// maxima. A missing result array or an empty trace leaves the marker where it was.
        /// </summary>
        internal void MarkerMax(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            // The result array is indexed by the marker's trace value, so its order must follow
            // the MarkerTrace values.
            var resultTraceArray = 
                (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");
            if (resultTraceArray == null)
                return;
            int markerTrace = GetMarkerTrace(index);
            SAListValue traceArray = 
                resultTraceArray[GetMarkerTrace(index)].Value;
            if (((ListValue)traceArray).Length == 0)
            {
                return;
            }
            float max = float.MinValue;
            int maxIndex = -1;
            for (int i = 0; i < ((ListValue)traceArray).Length; i++)
            {
                if ((float)traceArray[i] > max)
                {
                    max = (float)traceArray[i];
                    maxIndex = i;
                }
            }
            // The index stays −1 when no point compares greater, for example when every point is
            // NaN, and then the marker is not moved.
            if (maxIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = maxIndex;
            }
        }

        /// <summary>
        /// Finds the highest point that is strictly lower than the value under the marker,
        /// searching the whole trace rather than one side of it. For the trace [1, 5, 3, 4] with
        /// the marker at index 1, it moves to index 3 (value 4). If nothing is lower, the marker
        /// stays.
        /// </summary>
        internal void MarkerNextLower(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }
            var resultTraceArray =
                (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");
            if (resultTraceArray == null)
                return;
            if (double.IsNaN(GetMarkerXIndex(index)))
            {
                return;
            }
            int markerTrace = GetMarkerTrace(index);
            SAListValue traceArray = resultTraceArray[markerTrace].Value;
            if (((ListValue)traceArray).Length == 0)
            {
                return;
            }
            // The fractional index is truncated, so 600.7 reads point 600.
            int xIndex = (int)GetMarkerXIndex(index);
            float thisValue = (float)traceArray[xIndex];
            float max = float.MinValue;
            int maxIndex = -1;
            for (int i = 0; i < ((ListValue)traceArray).Length; i++)
            {
                if ((float)traceArray[i] < thisValue && (float)traceArray[i] > max)
                {
                    max = (float)traceArray[i];
                    maxIndex = i;
                }
            }
            if (maxIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = maxIndex;
            }
        }

        /// <summary>
        /// Moves to the highest point strictly left of the truncated current index, keeping the
        /// leftmost of equal values. For [2, 7, 7, 1] with the marker at 3, it picks index 1. At
        /// index 0 nothing is scanned, and the write only snaps the marker to its integer index.
        /// </summary>
        internal void MarkerNextLeft(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }
            var resultTraceArray =
                (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");
            if (resultTraceArray == null)
                return;
            if (double.IsNaN(GetMarkerXIndex(index)))
            {
                return;
            }
            int markerTrace = GetMarkerTrace(index);
            SAListValue traceArray = resultTraceArray[markerTrace].Value;
            if (((ListValue)traceArray).Length == 0)
            {
                return;
            }
            float max = float.MinValue;
            int xIndex = (int)GetMarkerXIndex(index);
            int peakIndex = xIndex;
            for (int i = 0; i < xIndex; i++)
            {
                if ((float)traceArray[i] > max)
                {
                    max = (float)traceArray[i];
                    peakIndex = i;
                }
            }
            MarkerXIndexDataArray[index].Value = peakIndex;
        }

        /// <summary>
        /// Moves to the highest point strictly right of the current index, keeping the first of
        /// equal values. At the last point nothing is scanned, and the marker is only snapped to
        /// its truncated index.
        /// </summary>
        internal void MarkerNextRight(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }
            var resultTraceArray =
                (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");
            if (resultTraceArray == null)
                return;
            if (double.IsNaN(GetMarkerXIndex(index)))
            {
                return;
            }
            int markerTrace = GetMarkerTrace(index);
            SAListValue traceArray = resultTraceArray[GetMarkerTrace(index)].Value;
            if (((ListValue)traceArray).Length == 0)
            {
                return;
            }
            float max = float.MinValue;
            int xIndex = (int)GetMarkerXIndex(index);
            for (int i = xIndex + 1; i < ((ListValue)traceArray).Length; i++)
            {
                if ((float)traceArray[i] > max)
                {
                    max = (float)traceArray[i];
                    xIndex = i;
                }
            }
            MarkerXIndexDataArray[index].Value = xIndex;
        }

        /// <summary>
        /// Mirror of MarkerMax. It moves to the lowest point, keeping the first of equal minima,
        /// and makes no move for a missing or empty trace.
        /// </summary>
        internal void MarkerMin(int scpiIndex)
        {
            int index = scpiIndex - 1;
            if (!GetMarkerState(index))
            {
                MarkerStateDataArray[index].Value = true;
            }

            var resultTraceArray =
                (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");
            if (resultTraceArray == null)
                return;
            int markerTrace = GetMarkerTrace(index);
            SAListValue traceArray = resultTraceArray[GetMarkerTrace(index)].Value;
            if (((ListValue)traceArray).Length == 0)
            {
                return;
            }
            float min = float.MaxValue;
            int minIndex = -1;
            for (int i = 0; i < ((ListValue)traceArray).Length; i++)
            {
                if ((float)traceArray[i] < min)
                {
                    min = (float)traceArray[i];
                    minIndex = i;
                }
            }
            if (minIndex != -1)
            {
                MarkerXIndexDataArray[index].Value = minIndex;
            }

        }

        /// <summary>
        /// Makes the given marker a delta on its reference, puts the delta on the trace minimum and
        /// the reference on the maximum. The delta Y readout then gives minimum minus maximum; for
        /// example, −70 dBm against −20 dBm gives −50 dB. A missing or non-boolean "CoupleMarkers"
        /// entry does not stop it.
        /// </summary>
        internal void MarkerPkToPk(int scpiIndex)
        {

            // coupling will result in combinations that are not handled by this code.
            IBooleanParameter couple = _dataDictionary["CoupleMarkers"] as IBooleanParameter;
            if (couple != null && couple.Value)
            {
                return;
            }

            int deltaIndex = scpiIndex - 1;

            // The type is set before the reference is read, so GetMarkerReference returns the
            // delta's reference.
            MarkerTypeDataArray[deltaIndex].Value = MarkerType.Delta;
            int normalIndex = GetMarkerReference(deltaIndex) - 1;

            if (!GetMarkerState(normalIndex))
            {
                MarkerStateDataArray[normalIndex].Value = true;
            }

            // measures min on the delta marker
            MarkerMin(deltaIndex + 1);
            // measures max on the normal marker
            MarkerMax(normalIndex + 1);
        }

        /// <summary>
        /// Its signature matches the internal peak-search methods, each of which takes a 1-based
        /// marker number and returns nothing.
        /// </summary>
        internal delegate void PeakSearchDelegate(int markerNum);
    }
}
