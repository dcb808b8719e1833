/*
 * Keeps the markers of the IBSP measurement in step with its RF envelope (time) and RF spectrum
 * (frequency) traces, reading settings and trace data from the shared data dictionary by name.
 * InitializeLocal caches the parameters and InitializeEvents then hooks handlers to those cached
 * fields, so the handlers depend on that order. Marker X positions map to trace point indexes on a
 * linear start/span grid, and MarkerAbsXFromXIndex and GetMarkerXIndex invert each other. Y
 * readings either sample the trace at the rounded index or, when a marker function is on, come
 * from CalculateMarkerFunctionY over a band centred on the marker. The handlers keep function,
 * marker type and trace consistent: turning a function on forces a Normal marker on the spectrum
 * trace, and leaving the spectrum or becoming Delta turns the function Off.
 */
using System;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using System.Diagnostics;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbspMeasurement
{
    /// <summary>
    /// Adds a marker function and a frequency band to each marker, on top of the base class's
    /// zero-based per-marker arrays (state, type, trace, reference, X index).
    /// </summary>
    public class IbspMarkerDataHandler : MarkerDataHandlerBase
    {
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// DirtyMarker flag. While it is true, both marker-function readings (GetMarkerAbsYPosition
        /// and GetMarkerScpiY) return NaN instead of computing from the trace.
        /// </summary>
        IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Noise-bandwidth factor for a swept measurement whose RBW has no entry in m_noiseTable.
        /// </summary>
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Factor used instead of the table lookup whenever the sweep type is FFT.
        /// </summary>
        private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;
        internal delegate void PeakSearchDelegate(int markerNum);

        /// <summary>
        /// Per-marker function and band arrays, zero-based like the base arrays. Only the span is
        /// kept as band state. GetBandLeft and GetBandRight derive the edges from the marker X and
        /// the span, so the right and left arrays act as inputs whose handlers recompute the marker
        /// X and the span.
        /// </summary>
        IEnumParameterArray m_markerFuncTypeArray;
        IDoubleParameterArray m_bandSpanArray;
        IDoubleParameterArray m_bandRightArray;
        IDoubleParameterArray m_bandLeftArray;

        /// <summary>
        /// Acquisition settings handed to the marker-function calculations. m_sweepPoints reads the
        /// FftPoints parameter and is passed as the point count whatever the sweep type.
        /// </summary>
        IDoubleParameter m_rbw;
        IDoubleParameter m_vbw;
        IDoubleParameter m_sweepTime;
        IIntParameter m_sweepPoints;
        IEnumParameter m_sweepTypeUI;
        IEnumParameter m_detector;

        /// <summary>
        /// X values whose step providers and unit suffix are swapped by UpdateXArrayFromMarkerTrace
        /// when a marker changes trace.
        /// </summary>
        IDoubleParameterArray m_markerXArray;
        IDoubleParameterArray m_markerAbsXArray;

        /// <summary>
        /// Step and Rpg providers for marker X. The spectrum pair is built on DisplaySpan with
        /// factors 0.01 and 0.001, and the envelope pair on XScalePerDivision with 0.1 and 0.05.
        /// </summary>
        ParameterStateFactory.RelativeStepProvider m_RfEnvelopeStepProvider;
        ParameterStateFactory.RelativeStepProvider m_RfEnvelopeRpgProvider;
        ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumStepProvider;
        ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumRpgProvider;

        /// <summary>
        /// Noise-bandwidth factors from the platform database, keyed by RBW value and read only for
        /// swept (non-FFT) marker-function calculations.
        /// </summary>
        Hashtable m_noiseTable;

        private const double FLATTOP_ENBW = 3.8193596326113513;

        //////////////////////////////////////////////////////////////////////
        /// Constructor(s)/Destructor
        //////////////////////////////////////////////////////////////////////

        public IbspMarkerDataHandler(int markerCount, IDataDictionary dd)
            : base(markerCount, dd)
        {
        }

        /// <summary>
        /// Looked up by name on every access rather than cached. The marker-function range checks
        /// and calculations use this together with Span, whereas X/Y mapping uses DisplaySpan.
        /// </summary>
        protected virtual IDoubleParameter CenterFrequency
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency"); }
        }

        protected virtual IDoubleParameter Span
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("Span"); }
        }
        //////////////////////////////////////////////////////////////////////
        //// private methods
        //////////////////////////////////////////////////////////////////////
        #region Initialize Proc
        protected override void InitializeLocal()
        {
            // Base initialization runs first. The fields filled below are read by
            // InitializeEvents, so this method has to finish before that call.
            base.InitializeLocal();

            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(IBSpuriousNames.MarkerFunctionType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandLeft);

            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");
            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI"); 
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
            m_detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

            // The RBW entry is itself a Hashtable. CalculateMarkerFunctionY looks it up with the
            // current RBW value as the key.
            m_noiseTable = (Hashtable)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["RbwGaussianNoiseBwFactor"];

            m_markerXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");

            // Spectrum markers step relative to DisplaySpan and envelope markers relative to
            // XScalePerDivision. UpdateXArrayFromMarkerTrace chooses which pair a marker uses.
            m_RfSpectrumStepProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.01, "DisplaySpan", _dataDictionary);
            m_RfSpectrumRpgProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.001, "DisplaySpan", _dataDictionary);

            m_RfEnvelopeStepProvider = new ParameterStateFactory.RelativeStepProvider(0.1, "XScalePerDivision", _dataDictionary);
            m_RfEnvelopeRpgProvider = new ParameterStateFactory.RelativeStepProvider(0.05, "XScalePerDivision", _dataDictionary);
        }

        /// <summary>
        /// Wires handlers to the fields cached in InitializeLocal. Each band array is registered
        /// for both its change event and its data-touched event, and both route to the same
        /// handler. The function array and the trace array get only the first kind.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();
            _eventConnectionManager.Add(m_markerFuncTypeArray, new EventHandler(MarkerFuncTypeValueChanged));
            _eventConnectionManager.Add(m_bandSpanArray, new EventHandler(BandSpanDataTouchedOrChanged));
            _eventConnectionManager.AddToDataTouched(m_bandSpanArray, new EventHandler(BandSpanDataTouchedOrChanged));
            _eventConnectionManager.Add(m_bandRightArray, new EventHandler(BandRightDataTouchedOrChanged));
            _eventConnectionManager.AddToDataTouched(m_bandRightArray, new EventHandler(BandRightDataTouchedOrChanged));
            _eventConnectionManager.Add(m_bandLeftArray, new EventHandler(BandLeftDataTouchedOrChanged));
            _eventConnectionManager.AddToDataTouched(m_bandLeftArray, new EventHandler(BandLeftDataTouchedOrChanged));
            _eventConnectionManager.Add(MarkerTraceDataArray, new EventHandler(MarkerTraceValueChanged));
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs when a marker's trace changes. Because MarkerFuncTypeValueChanged moves a marker
        /// with a function onto the spectrum trace, and this handler only clears the function off
        /// that trace, the two handlers do not undo each other.
        /// </summary>
        private void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTraceDataArray.FindIndex(sender);

            // If the marker is no longer on the Spec Trace, turn
            // its marker function "Off".
            if (!MarkerTraceDataArray[index].Value.Equals(MarkerTrace.RfSpectrum) &&
                !m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
                m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;

            UpdateXArrayFromMarkerTrace(index);
        }

        /// <summary>
        /// Resets a Delta marker to Normal and swaps X stepping and the unit suffix when the trace
        /// kind actually changed. It then moves the marker to its trace's default X through the
        /// base SetMarkerAbsXPosition.
        /// </summary>
        public void UpdateXArrayFromMarkerTrace(int index)
        {
            IEnumParameter trace = this.MarkerTraceDataArray[index];

            MarkerTrace choice = (MarkerTrace)trace.Value;

            // Delta Marker is not allowed in IBSP
            if (this.GetMarkerType(index) == MarkerType.Delta)
                this.MarkerTypeDataArray[index].Value = MarkerType.Normal;

            // The PreviousValue checks skip reassigning providers when the trace is set to the
            // value it already had. A trace other than envelope or spectrum keeps whatever
            // providers it had.
            if (choice == MarkerTrace.RfEnvelope)
            {
                //only if the previous selection was not RfEnvelope ...
                if ((MarkerTrace)trace.PreviousValue != MarkerTrace.RfEnvelope)
                {
                    m_markerXArray[index].StepProvider = m_RfEnvelopeStepProvider;
                    m_markerXArray[index].RpgProvider = m_RfEnvelopeRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "s";
                }
            }
            else if (choice == MarkerTrace.RfSpectrum)
            {
                //only if the previous selection was not Spectrum ...
                if ((MarkerTrace)trace.PreviousValue != MarkerTrace.RfSpectrum)
                {
                    m_markerXArray[index].StepProvider = m_RfSpectrumStepProvider;
                    m_markerXArray[index].RpgProvider = m_RfSpectrumRpgProvider;
                    m_markerXArray[index].FormattedValueSuffix = "Hz";
                }
            }

            // Each trace change, including a repeated one, moves the marker to the default
            // position for its own trace.
            SetMarkerAbsXPosition(index, DefaultPositionForMarker(index), true);
        }

        /// <summary>
        /// SelectedMarker is one-based, hence the minus one.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            return DefaultPositionForMarker(SelectedMarker.Value - 1);
        }

        /// <summary>
        /// Every trace that is not the envelope, spectrum included, defaults to 50 kHz above Center
        /// Frequency, so 2.44 GHz gives 2.44005 GHz. The envelope defaults to the middle of
        /// DisplayTime, so 1 ms gives 0.5 ms.
        /// </summary>
        private double DefaultPositionForMarker(int markerIndex)
        {
            if ((MarkerTrace)GetMarkerTrace(markerIndex) != MarkerTrace.RfEnvelope)
                return (_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value + 50000);
            else
                return (_dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// With the function Off, Y is the trace sample at the marker's point. With a function on,
        /// Y is the function result over the marker's band. Either path returns NaN when the marker
        /// is off, the trace is empty, or the position is out of range.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (index < 0)
                return Double.NaN;

            double xPosition;
            double traceStart, traceSpan, left, right;

            SAListValue<float> yData = GetMarkerYValues(index);
            double absY;

            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                if (!GetMarkerState(index) || yData.Length == 0)
                    return Double.NaN;

                switch ((MarkerTrace)GetMarkerTrace(index))
                {
                    // Despite its name, traceStart holds the centre of each window. It is half of
                    // DisplayTime for the envelope, whose window starts at zero, and Center
                    // Frequency for the spectrum. It fills the same helper slot that the band
                    // checks below fill with Center Frequency.
                    case MarkerTrace.RfEnvelope:
                        traceStart = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2;
                        traceSpan = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                        break;
                    case MarkerTrace.RfSpectrum:
                        traceStart = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        traceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("DisplaySpan").Value;
                        break;
                    default:
                        return Double.NaN;
                }

                left = traceStart - (traceSpan / 2);
                right = traceStart + (traceSpan / 2);
                xPosition = GetMarkerAbsXPosition(index);
                double xIndex = GetMarkerXIndex(index);

                // The fractional X index is rounded to the nearest point. For example, 749.6 reads
                // sample 750.
                if (HelperFunctions.IsInTheFrequencyRange(xPosition, traceStart, traceSpan))
                    absY = Convert.ToDouble(yData[(int)System.Math.Round(xIndex)]);
                else
                    absY = (Double.NaN);

            }
            else
            {
                SAListValue data = yData;

                if (!GetMarkerState(index) || data.Length == 0)
                    return Double.NaN;

                // Both band edges have to lie within Center Frequency and Span, not DisplaySpan,
                // and the dirty flag must be clear before the function is computed.
                if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index),
                                                               CenterFrequency.Value,
                                                               Span.Value) ||
                     !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index),
                                                           CenterFrequency.Value,
                                                           Span.Value) || m_dirtyFlag.Value)
                    return Double.NaN;

                double avg, corr, Yvalue = 0;

                // Only the result is returned here. The average and correction outputs are
                // dropped.
                CalculateMarkerFunctionY(index, out Yvalue, out avg, out corr);
                absY = Yvalue;
            }
            return absY;
        }

        /// <summary>
        /// Runs the base handling first, then clears the marker function, because a Delta marker
        /// cannot carry one here.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);

            int index = MarkerTypeDataArray.FindIndex(sender);

            // Marker functions are not available on a Delta marker in IBSP measurement.
            // In this case, change the marker function to Off
            if (this.GetMarkerType(index) == MarkerType.Delta)
                m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
        }

        /// <summary>
        /// Besides the base reset, clears the function of every marker so that no band reading
        /// survives.
        /// </summary>
        public override void MarkerAllOff()
        {
            base.MarkerAllOff();

            for (int i = 0; i < _numOfMarkers; i++)
                m_markerFuncTypeArray[i].Value = MarkerFunctionType.Off;
        }

        public override double GetMarkerXIndex(int index)
        {
            return GetMarkerXIndex(index, false);
        }

        /// <summary>
        /// Converts the marker's absolute X to a fractional point index with index = (N - 1) * (x -
        /// start) / span. For example, with 1001 spectrum points, a 10 MHz DisplaySpan centred at
        /// 2.44 GHz, and the marker at 2.4425 GHz, start is 2.435 GHz and the index is 1000 * 7.5 /
        /// 10 = 750. The result is not clamped, so a marker outside the window gives an index below
        /// 0 or above N - 1. A NaN X or an unknown trace gives 0.
        /// </summary>
        public double GetMarkerXIndex(int index, bool useLastTraceValue)
        {
            double[] XData = GetMarkerXValues(index); // x axis values of the displayed trace
            double XIndex = 0;
            double xPosition = GetMarkerAbsXPosition(index),
                   start, traceSpan, end;

            if (Double.IsNaN(xPosition))
                return 0;

            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                // The envelope window starts at zero and spans DisplayTime.
                case MarkerTrace.RfEnvelope:
                    {
                        start = 0.0;

                        traceSpan = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                        end = traceSpan / 2;

                    } break;
                case MarkerTrace.RfSpectrum:
                    {
                        end = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value; ;
                        traceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("DisplaySpan").Value; ;
                        start = end - (traceSpan / 2);
                    } break;
                default: return 0;
            }

            // When x equals start the index stays 0 without dividing. This also covers a zero
            // span, where the formula would give 0/0.
            if (xPosition != start) XIndex = ((XData.Length - 1) * (xPosition - start) / traceSpan);

            return XIndex;
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex on the same grid: X = start + index * span / (N - 1). In the
        /// 1001-point example above, index 750 gives 2.435 GHz + 750 * 10 kHz = 2.4425 GHz. Here N
        /// comes from the trace length.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            int numPoints;
            double start, traceSpan;
            MarkerTrace mkrTrace = (MarkerTrace)GetMarkerTrace(markerIndex);

            switch (mkrTrace)
            {
                case MarkerTrace.RfEnvelope:
                    start = 0;
                    traceSpan = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value.Length;
                    break;
                case MarkerTrace.RfSpectrum:
                    traceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("DisplaySpan").Value;
                    // The spectrum start here is the plain left edge, as in GetMarkerXValues and
                    // GetMarkerXIndex, so the index-to-X and X-to-index conversions invert each
                    // other on the spectrum trace.
                    start =(_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - (traceSpan / 2)) ;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
                    break;
                default: return 0.0;
            }

            // With zero or one point there is no spacing to scale by, so every index maps to 0.
            if (numPoints <= 1) return 0.0;

            double xStep = traceSpan / (numPoints - 1);

            return start + xStep * xIndex;
        }

        /// <summary>
        /// Returns the data of the trace the marker sits on. For any other trace it returns a
        /// one-point list of 0, so the length-zero checks in the callers do not reject it; those
        /// callers return NaN or throw on such a trace instead.
        /// </summary>
        private SAListValue<float> GetMarkerYValues(int index)
        {
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.RfEnvelope:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value;
                case MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value;
                default:
                    return new SAListValue<float>(new float[1]);
            }
        }

        /// <summary>
        /// Builds the evenly spaced X axis of the marker's trace. For example, an envelope of 5
        /// points over 1 ms gives 0, 0.25, 0.5, 0.75 and 1 ms.
        /// </summary>
        private double[] GetMarkerXValues(int index)
        {
            int numPoints;
            double start, traceSpan;
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.RfEnvelope:
                    start = 0;
                    traceSpan = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value.Length;
                    break;
                case MarkerTrace.RfSpectrum:
                    traceSpan = _dataDictionary.SafeGet<IFrequencyParameter>("DisplaySpan").Value;
                    start = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - (traceSpan / 2);
                    numPoints = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
                    break;
                default: return (new double[0]);
            }

            double xStep;
            double[] xData = new double[numPoints];

            // With one point the single entry stays at the array default of 0, not at start. With
            // zero points the array is empty.
            if (numPoints > 1)
            {
                xData[0] = start;
                xStep = traceSpan / (numPoints - 1);

                for (int i = 1; i < xData.Length; i++)
                {
                    xData[i] = start + (i * xStep);
                }
            }
            return xData;
        }

        /// <summary>
        /// Value reported to SCPI queries. A Normal marker reports its absolute Y, a Delta marker
        /// reports its Y minus that of its reference marker, and any other type reports NaN. A
        /// marker with a function on reports the function result under the same checks as
        /// GetMarkerAbsYPosition.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            SAListValue<float> yData = GetMarkerYValues(index);

            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                MarkerType markerType = this.GetMarkerType(index);

                if (markerType.Equals(MarkerType.Normal))
                    return GetMarkerAbsYPosition(index);

                markerType = this.GetMarkerType(index);

                if (markerType.Equals(MarkerType.Delta))
                {
                    // The reference marker number is one-based.
                    int refMkr = GetMarkerReference(index) - 1;

                    double mkrYpos = GetMarkerAbsYPosition(index);
                    double refMkrYpos = GetMarkerAbsYPosition(refMkr);

                    return (mkrYpos - refMkrYpos);
                }

                return Double.NaN;

            }
            else
            {
                // Same state, range and dirty-flag gates as the function branch of
                // GetMarkerAbsYPosition, so both readings agree.
                SAListValue data = yData;

                if (!GetMarkerState(index) || data.Length == 0)
                    return Double.NaN;

                if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index),
                                                               CenterFrequency.Value,
                                                               Span.Value) ||
                        !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index),
                                                              CenterFrequency.Value,
                                                              Span.Value) || m_dirtyFlag.Value)
                    return Double.NaN;

                double avg, corr, Yvalue = 0;

                CalculateMarkerFunctionY(index, out Yvalue, out avg, out corr);
                return Yvalue;

            }
        }

        /// <summary>
        /// A Normal marker reports its absolute X. Every other type reports the difference from its
        /// one-based reference marker's X, for example 2.4425 GHz minus 2.4400 GHz gives 2.5 MHz.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            // Both X reads for a Delta marker happen within one hold of the DataObject.SyncRoot
            // lock.
            lock (DataObject.SyncRoot)
            {
                if (GetMarkerType(index) == MarkerType.Normal)
                    return GetMarkerAbsXPosition(index);

                int ContextIndex = GetMarkerReference(index) - 1;

                return (GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(ContextIndex));
            }
        }

        #region * Handlers *
        /// <summary>
        /// Runs when a marker's function changes. Turning a function on switches the marker on,
        /// makes it Normal, and puts it on the spectrum trace. Each of these writes is skipped when
        /// the value already matches.
        /// </summary>
        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int index = m_markerFuncTypeArray.FindIndex(sender);

            // The band span resets to 5 % of Span only when the previous function was Off, so
            // switching between two active functions keeps the band. For example, a 20 MHz span
            // gives a 1 MHz band.
            if (m_markerFuncTypeArray[index].PreviousValue.Equals(MarkerFunctionType.Off))
                m_bandSpanArray[index].Value = Span.Value * 0.05;


            if (!m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                this.MarkerStateDataArray[index].Value = true;

                if (this.GetMarkerType(index) != MarkerType.Normal)
                    this.MarkerTypeDataArray[index].Value = MarkerType.Normal;

                if ((MarkerTrace)MarkerTraceDataArray[index].Value != MarkerTrace.RfSpectrum)
                    MarkerTraceDataArray[index].Value = MarkerTrace.RfSpectrum;
            }
        }

        private void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandSpanArray.FindIndex(sender);

            if (!GetMarkerState(index))
                return;
        }

        /// <summary>
        /// Runs when the right edge is set on a marker that is on and has a function. The marker
        /// moves to the band's midpoint and the span becomes the band width, so GetBandLeft and
        /// GetBandRight then return the entered edges.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandRightArray.FindIndex(sender);

            if (GetMarkerState(index) &&
                 GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double right = m_bandRightArray[index].Value;
                double left = GetBandLeft(index);

                // A right edge below the left edge is clamped to the left edge and written back to
                // the same array this handler listens to, which leaves a zero-width band.
                if (right < left)
                {
                    m_bandRightArray[index].Value = left;
                    right = left;
                }

                // For example, a marker at 2.44 GHz with a 1 MHz span has its left edge at 2.4395
                // GHz. Entering a right edge of 2.441 GHz moves the marker to 2.44025 GHz and sets
                // the span to 1.5 MHz.
                SetMarkerAbsXPosition(index, (left + right) / 2);
                m_bandSpanArray[index].Value = right - left;
            }
        }

        /// <summary>
        /// Mirror of the right-edge handler. The right edge is kept and the left edge is clamped so
        /// it never passes it.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs e)
        {
            int index = m_bandLeftArray.FindIndex(sender);

            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double right = GetBandRight(index);
                double left = m_bandLeftArray[index].Value;

                if (left > right)
                {
                    m_bandLeftArray[index].Value = right;
                    left = right;
                }

                SetMarkerAbsXPosition(index, (left + right) / 2);
                m_bandSpanArray[index].Value = right - left;
            }
        }
        #endregion

        #region * Getters *
        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// Both edges are derived from the marker's X plus or minus half the band span. They are
        /// NaN while the marker is off, whatever the band arrays hold.
        /// </summary>
        public double GetBandRight(int index)
        {
            if (GetMarkerState(index))
                return GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2;

            return double.NaN;
        }

        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
                return GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2;

            return double.NaN;
        }

        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
        }
        #endregion

        /// <summary>
        /// Computes the selected function over the marker's trace and band. It throws for Off, so
        /// callers have to check that a function is on first, as both Y readers do.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double noiseBwFactor;
            // Picks the noise-bandwidth factor. FFT sweeps always use 1.0559. A swept RBW uses the
            // table entry when the exact RBW value is a key, and 1.06 otherwise. For example, an
            // RBW of 1 MHz with no table entry passes 1.06 MHz as rbwInHz.
            if (m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft))
            {
                noiseBwFactor = FFT_NORMFACTOR_GAUSSIAN;
            }
            else if (m_noiseTable.Contains(m_rbw.Value))
            {
                // Hashtable lookup of a boxed double matches only an equal value, so an RBW that
                // differs from a key by any amount falls back to the default factor.
                noiseBwFactor = Convert.ToDouble(m_noiseTable[m_rbw.Value]);
            }
            else
            {
                noiseBwFactor = NOISEBW_FACTOR_DEFAULT;
            }

            // The factor chosen above scales the RBW passed on as rbwInHz.
            double rbwInHz = noiseBwFactor * m_rbw.Value;

            SAListValue<float> daten = GetMarkerYValues(index);

            SAListValue data = daten;

            // The point count comes from the FftPoints parameter rather than from the length of
            // the trace data passed along.
            int numPoints = m_sweepPoints.Value;
            bool indexIsFft = m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft);

            var markerAbsXPosition = GetMarkerAbsXPosition(index);
            switch ((MarkerFunctionType)m_markerFuncTypeArray[index].Value)
            {
                // Noise is the only function that gets both the raw RBW and the scaled rbwInHz,
                // together with VBW, sweep time and detector. It is also the only one that fills
                // the correction output.
                case MarkerFunctionType.Noise:
                    {
                        // calc noise
                        FreqDomainMarkerFunctionCalculation.MarkerNoise(data,
                                                                         indexIsFft,
                                                                         CenterFrequency.Value,
                                                                         Span.Value,
                                                                         m_rbw.Value,
                                                                         rbwInHz,
                                                                         m_vbw.Value,
                                                                         m_sweepTime.Value,
                                                                         numPoints,
                                                                         (Detector)m_detector.Value,
                                                                         AverageType.Power,
                                                                         markerAbsXPosition,
                                                                         GetBandSpan(index),
                                                                         out average,
                                                                         out correction,
                                                                         out result);
                    }
                    break;
                case MarkerFunctionType.BandPower:
                    {
                        // calc band power
                        FreqDomainMarkerFunctionCalculation.BandPower(data,
                                                                       CenterFrequency.Value,
                                                                       Span.Value,
                                                                       rbwInHz,
                                                                       numPoints,
                                                                       AverageType.Power,
                                                                       markerAbsXPosition,
                                                                       GetBandSpan(index),
                                                                       out average,
                                                                       out result);

                        // Band power and band density apply no correction, so the output is set to
                        // zero.
                        correction = 0;
                    }
                    break;
                case MarkerFunctionType.BandDensity:
                    {
                        // calc band density
                        FreqDomainMarkerFunctionCalculation.BandDensity(data,
                                                                         CenterFrequency.Value,
                                                                         Span.Value,
                                                                         rbwInHz,
                                                                         numPoints,
                                                                         AverageType.Power,
                                                                         markerAbsXPosition,
                                                                         GetBandSpan(index),
                                                                         out average,
                                                                         out result);

                        correction = 0;
                    }
                    break;
                default:
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }
        #endregion

        /// <summary>
        /// Marker numbers in these search methods are one-based. The marker is switched on, then
        /// moved to the highest point of its trace by writing the point index. With equal maxima
        /// the first one wins.
        /// </summary>
        internal void MarkerMax(int scpiIndex)
        {
            int i = scpiIndex - 1;

            if (!GetMarkerState(i)) MarkerStateDataArray[i].Value = true;

            // ResultTraceArray is indexed by the numeric value of the marker's trace enum.
            SAListParameterArray<float> plot = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (plot == null) return;

            int trace = (int)GetMarkerTrace(i);

            SAListValue<float> data = plot[(int)GetMarkerTrace(i)].Value;

            if (data.Length != 0)
            {
                float maxVal = float.MinValue;
                int maxIndex = -1;

                for (int j = 0; j < data.Length; j++)
                    if (data[j] > maxVal)
                    {
                        maxVal = data[j];
                        maxIndex = j;
                    }

                // The index stays -1, leaving the marker where it was, only when no sample exceeds
                // float.MinValue, for example when every sample is NaN.
                if (maxIndex != -1)
                    MarkerXIndexDataArray[i].Value = maxIndex;
            }
        }

        /// <summary>
        /// Moves the marker to the next lower peak on its trace. The truncated X index picks the
        /// current sample, so index 749.7 reads point 749.
        /// </summary>
        internal void MarkerNextLower(int scpiIndex)
        {
            int i = scpiIndex - 1;

            if (!GetMarkerState(i)) MarkerStateDataArray[i].Value = true;

            SAListParameterArray<float> plot = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (plot == null) return;

            if (Double.IsNaN(GetMarkerXIndex(i))) return;

            int trace = (int)GetMarkerTrace(i);
            Debug.Assert(trace >= 0);

            SAListValue<float> data = plot[(int)GetMarkerTrace(i)].Value;

            if (data.Length != 0)
            {
                // Next lower picks the largest value strictly below the current one, and ties go
                // to the first index. If no lower value exists, or the marker lies outside the
                // trace, the marker stays where it is.
                int currentIndex = (int)GetMarkerXIndex(i);
                if (currentIndex < 0 || currentIndex >= data.Length) return;

                float currentYValue = data[currentIndex],
                       nextValue = float.MinValue;

                int nextIndex = -1;

                for (int j = 0; j < data.Length; j++)
                    if (data[j] < currentYValue && data[j] > nextValue)
                    {
                        nextValue = data[j];
                        nextIndex = j;
                    }

                if (nextIndex != -1)
                    MarkerXIndexDataArray[i].Value = nextIndex;
            }
        }

        /// <summary>
        /// Moves the marker to the highest sample strictly left of its current truncated index,
        /// with ties going to the leftmost one. For example, with data 3, 7, 5, 9 and the marker at
        /// index 3, it moves to index 1. At index 0 nothing is scanned and the marker stays.
        /// </summary>
        internal void MarkerNextLeft(int scpiIndex)
        {
            int i = scpiIndex - 1;

            if (!GetMarkerState(i)) MarkerStateDataArray[i].Value = true;

            SAListParameterArray<float> plot = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (plot == null) return;

            if (Double.IsNaN(GetMarkerXIndex(i))) return;

            int trace = (int)GetMarkerTrace(i);
            Debug.Assert(trace >= 0);

            SAListValue<float> data = plot[(int)GetMarkerTrace(i)].Value;

            if (data.Length != 0)
            {
                float maxValue = float.MinValue;
                int nextIndex = (int)GetMarkerXIndex(i);

                for (int j = 0; j < (int)GetMarkerXIndex(i); j++)
                    if (data[j] > maxValue)
                    {
                        maxValue = data[j];
                        nextIndex = j;
                    }

                MarkerXIndexDataArray[i].Value = nextIndex;
            }
        }

        /// <summary>
        /// Moves the marker to the highest sample strictly right of its current truncated index,
        /// with ties going to the nearest one. For example, with data 3, 7, 5, 9, 9 and the marker
        /// at index 1, it moves to index 3. At the last point the marker stays.
        /// </summary>
        internal void MarkerNextRight(int scpiIndex)
        {
            int i = scpiIndex - 1;

            if (!GetMarkerState(i)) MarkerStateDataArray[i].Value = true;

            SAListParameterArray<float> plot = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (plot == null) return;

            if (Double.IsNaN(GetMarkerXIndex(i))) return;

            int trace = (int)GetMarkerTrace(i);
            Debug.Assert(trace >= 0);

            SAListValue<float> data = plot[(int)GetMarkerTrace(i)].Value;

            if (data.Length != 0)
            {
                float maxValue = float.MinValue;
                int nextIndex = (int)GetMarkerXIndex(i);

                for (int j = nextIndex + 1; j < data.Length; j++)
                    if (data[j] > maxValue)
                    {
                        maxValue = data[j];
                        nextIndex = j;
                    }

                MarkerXIndexDataArray[i].Value = nextIndex;
            }
        }

        /// <summary>
        /// Mirror of MarkerMax. It moves to the lowest sample, with ties going to the first. The
        /// index stays -1 only when no sample is below float.MaxValue, for example when every
        /// sample is NaN.
        /// </summary>
        internal void MarkerMin(int scpiIndex)
        {
            int i = scpiIndex - 1;

            if (!GetMarkerState(i)) MarkerStateDataArray[i].Value = true;

            SAListParameterArray<float> plot = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (plot == null) return;

            int trace = (int)GetMarkerTrace(i);

            SAListValue<float> data = plot[(int)GetMarkerTrace(i)].Value;

            if (data.Length != 0)
            {
                float minVal = float.MaxValue;
                int minIndex = -1;

                for (int j = 0; j < data.Length; j++)
                    if (data[j] < minVal)
                    {
                        minVal = data[j];
                        minIndex = j;
                    }

                if (minIndex != -1)
                    MarkerXIndexDataArray[i].Value = minIndex;
            }
        }

        /// <summary>
        /// Does nothing while CoupleMarkers exists and is true. Otherwise it makes this marker a
        /// Delta marker, switches its reference marker on, and puts this marker on the trace
        /// minimum and the reference on the maximum.
        /// </summary>
        internal void MarkerPkToPk(int scpiIndex)
        {
            var coupleMarkers = _dataDictionary["CoupleMarkers"] as IBooleanParameter;
            if (coupleMarkers != null && coupleMarkers.Value) return;

            int i = scpiIndex - 1;

            // As a Delta marker, this marker reports through GetMarkerScpiY its Y minus the
            // reference marker's Y.
            MarkerTypeDataArray[i].Value = MarkerType.Delta;

            int j = GetMarkerReference(i) - 1;

            if (!GetMarkerState(j)) MarkerStateDataArray[j].Value = true;

            // The search methods take one-based numbers, hence the plus one. This marker ends at
            // the minimum and the reference at the maximum, so the delta reading is minimum minus
            // maximum, which is zero or negative.
            MarkerMin(i + 1);
            MarkerMax(j + 1);
        }
    }
}
