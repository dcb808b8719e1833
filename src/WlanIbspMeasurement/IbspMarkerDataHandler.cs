/*
 * Turns twelve-style spectrum markers into band marker functions (noise, band power, band density)
 * and peak-search tools for a WLAN in-band spurious measurement, on top of the spectrum marker
 * base class. Parameters are fetched from the data dictionary in InitializeLocal and then
 * subscribed in InitializeEvents, so that order matters. Band edge edits recentre the marker and
 * rewrite the band span, and function-type and marker-type handlers keep Delta markers and marker
 * functions mutually exclusive. Y queries either read the spectrum trace point nearest the marker
 * or hand the trace, sweep settings and band to FreqDomainMarkerFunctionCalculation. Peak tools
 * scan "ResultTraceArray" for the marker's trace and move the marker by writing its X index.
 */
using System;
using System.Collections;
using System.ComponentModel;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.GpsaEngine;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Graph.DrawEngine;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    /// <summary>
    /// Only trace 1 (the spectrum trace, start to stop frequency) has a real X/Y mapping in this
    /// handler; for other trace numbers most positional getters return 0 or NaN.
    /// </summary>
    public class IbspMarkerDataHandler : MarkerDataHandlerSpectrum
    {
        public static readonly int MARKER_NUM = 12;
        /// <summary>
        /// While this flag is true, every marker function Y value, whether from
        /// GetMarkerAbsYPosition or GetMarkerScpiY, is reported as NaN.
        /// </summary>
        IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Noise bandwidth factor used for swept acquisition when the current RBW is not a key in
        /// the platform noise table.
        /// </summary>
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Noise bandwidth factor used whenever the acquisition type is FFT, regardless of RBW.
        /// </summary>
        private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;
        private IEnumParameterArray m_markerFuncTypeArray;
        private IDoubleParameterArray m_bandSpanArray;
        private IDoubleParameterArray m_bandRightArray;
        private IDoubleParameterArray m_bandLeftArray;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IIntParameter m_sweepPoints;
        private SAListParameter<float> m_rfEnvelopTrace;
        private SAListParameter<float> m_rfSpectrumTrace;
        private IEnumParameter m_sweepTypeUI;
        private IEnumParameter m_detector;
        /// <summary>
        /// Maps exact RBW values to their Gaussian noise bandwidth factor; it is read by
        /// CalculateMarkerFunctionY.
        /// </summary>
        private Hashtable m_noiseTable;

        internal delegate void PeakSearchDelegate(int markerNum);

        private const Double FLATTOP_ENBW = 3.8193596326113513;
        public IbspMarkerDataHandler(int markerCount, IDataDictionary dd)
            : base(markerCount, dd)
        {

        }

        /// <summary>
        /// Read from the data dictionary on every access rather than cached, and used as the centre
        /// of the span window that band edges must lie in.
        /// </summary>
        protected override IDoubleParameter m_centerFrequency
        {
            get { return _dataDictionary.SafeGet<IDoubleParameter>("ACLRCenterFrequency"); }
        }

        /// <summary>
        /// InitializeEvents subscribes to the arrays fetched here, so these fields must be assigned
        /// before it runs.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(IBSpuriousNames.MarkerFunctionType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandLeft);

            m_startFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency");
            m_stopFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("StopFrequency");
            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");

            m_rfEnvelopTrace = (SAListParameter<float>)_dataDictionary.SafeGet("RfEnvelopeTrace");
            m_rfSpectrumTrace = (SAListParameter<float>)_dataDictionary.SafeGet("SpectrumTrace");

            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
            m_detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

            // The platform database is a nested Hashtable; the inner table is indexed by RBW value
            // in CalculateMarkerFunctionY.
            m_noiseTable = (Hashtable)_dataDictionary.SafeGet<Hashtable>("PlatformDatabase")["RbwGaussianNoiseBwFactor"];
        }

        /// <summary>
        /// Each band array routes both its changed and its touched events to the same handler, so
        /// rewriting an edge with its current value still recentres the marker.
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
        }

        #region Events Handlers
        /// <summary>
        /// Keeps a newly enabled marker function consistent: it gets an initial band, and its
        /// marker is switched on and forced to Normal.
        /// </summary>
        private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int idx = m_markerFuncTypeArray.FindIndex(sender);

            // Only a transition out of Off seeds the band span, at 5% of the current span; e.g. a
            // 100 MHz span gives a 5 MHz band. Switching between two non-Off functions keeps the
            // existing band.
            if (m_markerFuncTypeArray[idx].PreviousValue.Equals(MarkerFunctionType.Off))
                m_bandSpanArray[idx].Value = m_span.Value * 0.05;

            if (!m_markerFuncTypeArray[idx].Value.Equals(MarkerFunctionType.Off))
            {
                MarkerStateDataArray[idx].Value = true;

                // Marker functions only run on Normal markers; MarkerTypeValueChanged enforces the
                // reverse by turning the function off when a marker becomes Delta.
                if (GetMarkerType(idx) != MarkerType.Normal)
                    MarkerTypeDataArray[idx].Value = MarkerType.Normal;
            }

        }

        private void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
        {
            int idx = m_bandSpanArray.FindIndex(sender);
            GetMarkerState(idx);
        }

        /// <summary>
        /// Band edges are not stored as the source of truth: the marker X is the band centre and
        /// the span array is its width, so a right-edge edit is converted back into those two
        /// values.
        /// </summary>
        private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int idx = m_bandRightArray.FindIndex(sender);

            if (GetMarkerState(idx) && (GetMarkerFunctionType(idx) != MarkerFunctionType.Off))
            {
                double bandRight = m_bandRightArray[idx].Value;
                // The left edge is derived from the current marker X and span before they change,
                // so it stays fixed while the right edge moves.
                double bandLeft = GetBandLeft(idx);

                // A right edge below the left edge is clamped onto it, giving a zero-width band.
                // If the write re-raises this handler, the second pass sees right equal to left
                // and does not clamp again.
                if (bandRight < bandLeft)
                {
                    m_bandRightArray[idx].Value = bandLeft;
                    bandRight = bandLeft;
                }

                // Example: left 1.000 GHz and right 1.010 GHz place the marker at 1.005 GHz with a
                // 10 MHz band span.
                SetMarkerAbsXPosition(idx, (bandLeft + bandRight) / 2);
                m_bandSpanArray[idx].Value = bandRight - bandLeft;
            }
        }

        /// <summary>
        /// Mirror of BandRightDataTouchedOrChanged: the derived right edge stays fixed, and a left
        /// edge past it is clamped onto it.
        /// </summary>
        private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int idx = m_bandLeftArray.FindIndex(sender);

            if (GetMarkerState(idx) && (GetMarkerFunctionType(idx) != MarkerFunctionType.Off))
            {
                double bandRight = GetBandRight(idx);
                double bandLeft = m_bandLeftArray[idx].Value;

                if (bandLeft > bandRight)
                {
                    m_bandLeftArray[idx].Value = bandRight;
                    bandLeft = bandRight;
                }

                SetMarkerAbsXPosition(idx, (bandLeft + bandRight) / 2);
                m_bandSpanArray[idx].Value = bandRight - bandLeft;
            }
        }

        /// <summary>
        /// A marker that becomes Delta loses its marker function, because function Y values are
        /// only computed for non-Delta markers.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int idx = MarkerTypeDataArray.FindIndex(sender);

            if (GetMarkerType(idx) == MarkerType.Delta)
                m_markerFuncTypeArray[idx].Value = MarkerFunctionType.Off;
        }

        /// <summary>
        /// Besides the base behaviour, every marker function is set to Off, so re-enabling a marker
        /// later starts with a plain trace readout.
        /// </summary>
        public override void MarkerAllOff()
        {
            base.MarkerAllOff();
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerFuncTypeArray[i].Value = MarkerFunctionType.Off;
            }
        }
        #endregion Events Handlers

        #region Getters and Setters

        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }
        /// <summary>
        /// Edges are centre plus or minus half the band span; e.g. X 2.4 GHz and span 20 MHz give a
        /// left edge of 2.39 GHz and a right edge of 2.41 GHz. A marker that is off has no edges
        /// (NaN).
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

        /// <summary>
        /// Picks a noise bandwidth factor, scales the RBW by it, and dispatches on the marker's
        /// function type. Callers must rule out Off first, because Off reaches the default branch
        /// and throws.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double noiseBWFactor;
            // FFT takes precedence. Otherwise the RBW must match a table key exactly (boxed double
            // equality); e.g. a swept 100 kHz RBW missing from the table gives a noise bandwidth
            // of 1.06 × 100 kHz = 106 kHz.
            if (((AcquisitionTech)m_sweepTypeUI.Value).Equals(AcquisitionTech.Fft))
                noiseBWFactor = IbspMarkerDataHandler.FFT_NORMFACTOR_GAUSSIAN;
            else if (m_noiseTable.Contains(m_rbw.Value))
            {
                noiseBWFactor = Convert.ToDouble(m_noiseTable[m_rbw.Value]);
            }
            else
            {
                noiseBWFactor = NOISEBW_FACTOR_DEFAULT;
            }

            double noisebw = noiseBWFactor * m_rbw.Value;

            // Trace 1 yields the spectrum trace; other traces yield a one-point zero array, so the
            // calculation still receives a non-empty list.
            SAListValue<float> val = GetMarkerYValues(index);
            SAListValue amp = val;
            int points = m_sweepPoints.Value;
            bool isFFT = ((AcquisitionTech)m_sweepTypeUI.Value).Equals(AcquisitionTech.Fft);

            switch ((MarkerFunctionType)m_markerFuncTypeArray[index].Value)
            {
                case MarkerFunctionType.Noise:
                    FreqDomainMarkerFunctionCalculation.MarkerNoise(amp, isFFT, m_centerFrequency.Value,
                        m_span.Value, m_rbw.Value, noisebw, m_vbw.Value, m_sweepTime.Value, points, (Detector)m_detector.Value,
                        AverageType.NoAverage, GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out correction, out result);
                    break;
                // Only the noise function produces a correction term; band power and band density
                // report a correction of 0.
                case MarkerFunctionType.BandPower:
                    FreqDomainMarkerFunctionCalculation.BandPower((ListValue)amp, m_centerFrequency.Value,
                        m_span.Value, noisebw, points, AverageType.NoAverage, GetMarkerAbsXPosition(index),
                        GetBandSpan(index), out average, out result);
                    correction = 0;
                    break;
                case MarkerFunctionType.BandDensity:
                    FreqDomainMarkerFunctionCalculation.BandDensity(amp, m_centerFrequency.Value,
                        m_span.Value, noisebw, points, AverageType.NoAverage, GetMarkerAbsXPosition(index),
                        GetBandSpan(index), out average, out result);
                    correction = 0;
                    break;
                default:
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }

        #endregion Getters and Setters

        #region Measurement-specific marker tool overrides

        /// <summary>
        /// The default position depends on the trace of the currently selected marker, not
        /// necessarily the marker being enabled. Trace 1 gives the midpoint of start and stop, e.g.
        /// 2.4 GHz and 2.5 GHz give 2.45 GHz; any other trace gives the ACLR centre frequency plus
        /// 5000.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            int trace = GetMarkerTrace(SelectedMarker.Value - 1);
            double freq;
            if (trace == 1)
            {
                freq = (m_startFrequency.Value + m_stopFrequency.Value) / 2;
            }
            else
            {
                freq = _dataDictionary.SafeGet<IFrequencyParameter>("ACLRCenterFrequency").Value + 5000;
            }
            return freq;
        }

        // We need to override this marker method to use the Y value and band spacing of the marker function
        //      because the measResults array has been cleared and the CCL y cannot calculate
        public override double GetMarkerAbsYPosition(int index)
        {
            // A negative index, such as a reference index derived from a reference number of 0,
            // yields NaN instead of an out-of-range array access.
            if (index < 0)
                return double.NaN;

            double yValue;
            SAListValue<float> val = GetMarkerYValues(index);

            // With no marker function, Y is the spectrum trace value at the point nearest the
            // marker X, and only trace 1 supports that lookup.
            if (((MarkerFunctionType)m_markerFuncTypeArray[index].Value).Equals(MarkerFunctionType.Off))
            {
                if (!GetMarkerState(index) || val.Length == 0)
                    return double.NaN;

                double startFreq;
                double stopFreq;

                int trace = GetMarkerTrace(index);

                if (trace == 1)
                {
                    startFreq = m_startFrequency.Value;
                    stopFreq = m_stopFrequency.Value;
                }
                else
                    return double.NaN;

                double xPos = GetMarkerAbsXPosition(index);
                // Example: 1001 points from 2.4 GHz to 2.5 GHz with X at 2.45 GHz gives 500.5,
                // which Math.Round (round half to even) turns into index 500. X equal to the stop
                // frequency gives Length, which the Math.Min below clamps to the last point.
                double index_position = val.Length * (xPos - startFreq) / (stopFreq - startFreq);

                if (xPos >= startFreq && xPos <= stopFreq)
                    yValue = Convert.ToDouble(val[Math.Min((int)(Math.Round(index_position)), val.Length - 1)]);
                else
                    yValue = double.NaN;
            }
            else
            {
                // Validation that the band min, band max and Y markers values are in the Center Frequency +- Span/2
                ListValue amp = val;
                // Function Y is NaN when the marker is off, the trace is empty, either band edge
                // lies outside centre ± span/2, or the dirty flag is set; only then is the
                // calculation run.
                if (!GetMarkerState(index) || amp.Length == 0)
                    return double.NaN;
                if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) ||
                    !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value) ||
                    m_dirtyFlag.Value)
                    return double.NaN;


                double average;
                double correction;
                double result;

                CalculateMarkerFunctionY(index, out result, out average, out correction);

                yValue = result;
            }

            return yValue;
        }

        /// <summary>
        /// For a Delta marker, the X data is an offset from its reference marker, so the absolute
        /// position is the reference X plus that offset; e.g. a reference at 2.440 GHz with an
        /// offset of 1 MHz gives 2.441 GHz. Markers that are off are not repositioned.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            int idx = MarkerXDataArray.FindIndex(sender);

            if (GetMarkerState(idx))
            {
                if (GetMarkerType(idx).Equals(MarkerType.Delta))
                {
                    // Marker references are 1-based and the arrays are 0-based.
                    int refMarkIdx = GetMarkerReference(idx) - 1;
                    SetMarkerAbsXPosition(idx, GetMarkerAbsXPosition(refMarkIdx) + MarkerXDataArray[idx].Value);
                }
                else
                    SetMarkerAbsXPosition(idx, MarkerXDataArray[idx].Value);
            }
        }

        public override double GetMarkerXIndex(int index)
        {
            return GetMarkerXIndex(index, false);
        }
        /// <summary>
        /// Converts the marker X into a fractional point index on the spectrum trace, under the
        /// data object's lock. Other traces return 0, a marker that is off returns NaN, and
        /// positions outside 0 to Length−1 return NaN.
        /// </summary>
        public double GetMarkerXIndex(int index, bool useLastTraceValue)
        {
            lock (DataObject.SyncRoot)
            {
                if (!GetMarkerState(index))
                    return double.NaN;

                double indexLength, startX, spacing, pos;
                int trace = GetMarkerTrace(index);

                if (trace == 1)
                {
                    indexLength = m_rfSpectrumTrace.Value.Length;
                    startX = m_startFrequency.Value;
                    // Example: 2.4 GHz to 2.5 GHz across 1000 points gives a spacing of 100 kHz,
                    // so X at 2.45 GHz maps to index 500.
                    spacing = (m_stopFrequency.Value - m_startFrequency.Value) / indexLength;
                }
                else
                    return 0;

                pos = (GetMarkerAbsXPosition(index) - startX) / spacing;

                if (pos > (indexLength - 1) || pos < 0)
                    return double.NaN;

                return pos;
            }
        }

        /// <summary>
        /// Inverse of GetMarkerXIndex for trace 1, using the same span divided by the point count;
        /// e.g. index 500 with a spacing of 100 kHz from 2.4 GHz gives 2.45 GHz. Other traces map
        /// every index to 0.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            int indexLength;
            double startX, stopX, span, spacing;
            int trace = GetMarkerTrace(markerIndex);

            if (trace == 1)
            {
                stopX = _dataDictionary.SafeGet<IFrequencyParameter>("StopFrequency").Value;
                // The X axis here starts at the start frequency, the same origin used by
                // GetMarkerXIndex and GetMarkerAbsYPosition, so index 0 maps to start.
                startX = _dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency").Value;
                span = stopX - _dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency").Value;
                indexLength = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
            }
            else
                return 0;

            spacing = span / (double)indexLength;
            return startX + (xIndex * spacing);
        }

        /// <summary>
        /// Only trace 1 has Y data; other traces get a single zero sample rather than an empty
        /// list.
        /// </summary>
        private SAListValue<float> GetMarkerYValues(int index)
        {
            int trace = GetMarkerTrace(index);
            if (trace == 1)
                return _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value;

            return new SAListValue<float>(new float[1]);
        }

        /// <summary>
        /// Builds evenly spaced X values that include both ends, because the interval divides by
        /// count − 1. Trace 0 is a time axis from 0 to "AclrAcqTime" over the envelope points;
        /// trace 1 is the frequency axis. For example, 1001 points over 100 MHz gives 100 kHz
        /// steps.
        /// </summary>
        private double[] GetMarkerXValues(int index)
        {
            int pointsCount;
            double length, min;
            double[] xVals;
            double interval;

            int trace = GetMarkerTrace(index);
            switch (trace)
            {
                case 0:
                    min = 0;
                    length = _dataDictionary.SafeGet<ITimeParameter>("AclrAcqTime").Value;
                    pointsCount = _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value.Length;
                    break;
                case 1:
                    length = m_stopFrequency.Value - m_startFrequency.Value;
                    min = m_startFrequency.Value;
                    pointsCount = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value.Length;
                    break;
                default:
                    return new double[0];
            }

            xVals = new double[pointsCount];
            interval = length / (pointsCount - 1);
            for (int i = 0; i < xVals.Length; i++)
            {
                xVals[i] = (i * interval) + min;
            }

            return xVals;
        }

        #endregion Measurement-specific marker tool overrides

        #region Marker Query Overrides

        /// <summary>
        /// With no function, a Normal marker reports its own Y, and a Delta marker reports its Y
        /// minus its reference's Y; any other marker type reports NaN. With a function, the same
        /// range and dirty-flag checks as GetMarkerAbsYPosition apply before computing.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (((MarkerFunctionType)m_markerFuncTypeArray[index].Value).Equals(MarkerFunctionType.Off))
            {
                MarkerType type = GetMarkerType(index);

                if (type.Equals(MarkerType.Normal))
                    return GetMarkerAbsYPosition(index);

                type = GetMarkerType(index);

                if (type.Equals(MarkerType.Delta))
                {
                    int RefMarkerIndex = GetMarkerReference(index) - 1;
                    double AbsMarkerValue = GetMarkerAbsYPosition(index);
                    double AbsRefMarkerValue = GetMarkerAbsYPosition(RefMarkerIndex);
                    return AbsMarkerValue - AbsRefMarkerValue;
                }

                return double.NaN;
            }

           SAListValue<float> val = GetMarkerYValues(index);

            // Validation that we can have a valid result
            ListValue amp = val;
            if (!GetMarkerState(index) || amp.Length == 0)
                return double.NaN;
            if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) ||
                !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value) ||
                m_dirtyFlag.Value)
                return double.NaN;

            double average;
            double correction;
            double result;

            CalculateMarkerFunctionY(index, out result, out average, out correction);

            return result;
        }


        #endregion  Marker Query Overrides

        #region Measurement-specific marker tool dispositions

        /// <summary>
        /// The tools below take a 1-based SCPI marker number, switch the marker on if needed, and
        /// move it by writing a point index. The trace data comes from "ResultTraceArray", indexed
        /// by the marker's trace number.
        /// </summary>
        internal void MarkerMax(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            SAListParameterArray<float> valuesTrace = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (valuesTrace == null)
                return;

            int trace = GetMarkerTrace(index);
            SAListValue amp = valuesTrace[GetMarkerTrace(index)].Value;

            if (amp.Length != 0)
            {
                float maxVal = float.MinValue;
                int maxIndex = -1;

                // The strict comparison keeps the first point among equal maxima. maxIndex stays
                // −1 only if no value exceeds float.MinValue, for example when all values are NaN,
                // and then the marker is not moved.
                for (int i = 0; i < amp.Length; i++)
                {
                    if ((float)amp[i] > maxVal)
                    {
                        maxVal = (float)amp[i];
                        maxIndex = i;
                    }
                }

                if (maxIndex != -1)
                {
                    MarkerXIndexDataArray[index].Value = maxIndex;
                }
            }
        }

        /// <summary>
        /// Moves the marker to the highest value strictly below the value at its current
        /// (truncated) index. Example: values [5, 3, 8, 4] with the marker on index 2 pick index 0.
        /// Points equal to the current level are skipped, and with nothing lower the marker stays
        /// put.
        /// </summary>
        internal void MarkerNextLower(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            SAListParameterArray<float> valuesTrace = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (valuesTrace == null)
                return;

            // A marker outside the trace (NaN index) cannot serve as a search reference, so the
            // search is abandoned.
            if (Double.IsNaN(GetMarkerXIndex(index)))
                return;

            int trace = GetMarkerTrace(index);
            SAListValue amp = valuesTrace[GetMarkerTrace(index)].Value;

            if (amp.Length != 0)
            {
                float testPntVal = (float)amp[(int)GetMarkerXIndex(index)];
                float maxVal = float.MinValue;
                int maxIndex = -1;

                for (int i = 0; i < amp.Length; i++)
                {
                    if (((float)amp[i] < testPntVal) && ((float)amp[i] > maxVal))
                    {
                        maxVal = (float)amp[i];
                        maxIndex = i;
                    }
                }

                if (maxIndex != -1)
                {
                    MarkerXIndexDataArray[index].Value = maxIndex;
                }
            }
        }

        /// <summary>
        /// Moves the marker to the highest point strictly left of its current index; the earliest
        /// point wins ties. A marker already at index 0 scans nothing and is rewritten to the same
        /// index.
        /// </summary>
        internal void MarkerNextLeft(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            SAListParameterArray<float> valuesTrace = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (valuesTrace == null)
                return;

            if (Double.IsNaN(GetMarkerXIndex(index)))
                return;

            int trace = GetMarkerTrace(index);
            SAListValue amp = valuesTrace[GetMarkerTrace(index)].Value;

            if (amp.Length != 0)
            {
                float maxVal = float.MinValue;
                int maxIndex = (int)GetMarkerXIndex(index);

                for (int i = 0; i < (int)GetMarkerXIndex(index); i++)
                {
                    if ((float)amp[i] > maxVal)
                    {
                        maxVal = (float)amp[i];
                        maxIndex = i;
                    }
                }

                MarkerXIndexDataArray[index].Value = maxIndex;

            }
        }

        /// <summary>
        /// Moves the marker to the highest point strictly right of its current index. At the last
        /// point the loop scans nothing and the index is rewritten unchanged.
        /// </summary>
        internal void MarkerNextRight(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            SAListParameterArray<float> valuesTrace = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (valuesTrace == null)
                return;

            if (Double.IsNaN(GetMarkerXIndex(index)))
                return;

            int trace = GetMarkerTrace(index);
            SAListValue amp = valuesTrace[GetMarkerTrace(index)].Value;

            if (amp.Length != 0)
            {
                float maxVal = float.MinValue;
                int maxIndex = (int)GetMarkerXIndex(index);

                for (int i = maxIndex + 1; i < amp.Length; i++)
                {
                    if ((float)amp[i] > maxVal)
                    {
                        maxVal = (float)amp[i];
                        maxIndex = i;
                    }
                }

                MarkerXIndexDataArray[index].Value = maxIndex;
            }
        }

        /// <summary>
        /// Minimum search: maxVal here holds the smallest value seen so far, and the first of
        /// several equal minima wins.
        /// </summary>
        internal void MarkerMin(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
                MarkerStateDataArray[index].Value = true;

            SAListParameterArray<float> valuesTrace = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

            if (valuesTrace == null)
                return;

            int trace = GetMarkerTrace(index);
            SAListValue amp = valuesTrace[GetMarkerTrace(index)].Value;

            if (amp.Length != 0)
            {
                float maxVal = float.MaxValue;
                int maxIndex = -1;

                for (int i = 0; i < amp.Length; i++)
                {
                    if ((float)amp[i] < maxVal)
                    {
                        maxVal = (float)amp[i];
                        maxIndex = i;
                    }
                }

                if (maxIndex != -1)
                {
                    MarkerXIndexDataArray[index].Value = maxIndex;
                }
            }
        }

        /// <summary>
        /// Peak-to-peak makes this marker a Delta of its reference, then puts this marker on the
        /// trace minimum and the reference on the trace maximum. The operation is skipped entirely
        /// while markers are coupled.
        /// </summary>
        internal void MarkerPkToPk(int scpiIndex)
        {
            IBooleanParameter bp = (_dataDictionary["CoupleMarkers"] as IBooleanParameter);
            if (bp != null && bp.Value)
                return;

            int index = scpiIndex - 1;

            // Setting Delta first also switches off any marker function through
            // MarkerTypeValueChanged. The reference is read after this, and the indexes are
            // converted back to 1-based for MarkerMin and MarkerMax.
            MarkerTypeDataArray[index].Value = MarkerType.Delta;

            int refIndex = GetMarkerReference(index) - 1;

            if (!GetMarkerState(refIndex))
                MarkerStateDataArray[refIndex].Value = true;

            MarkerMin(index + 1);
            MarkerMax(refIndex + 1);
        }

        #endregion Measurement-specific marker tool dispositions

        #region Marker State and Mode Changes
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int idx = MarkerStateDataArray.FindIndex(sender);

            // Only an off-to-on transition repositions the marker, and that happens before the
            // base handler runs; toggling an already-on marker keeps its X.
            if (!MarkerStateDataArray[idx].PreviousValue)
                MarkerXDataArray[idx].Value = MarkerDefaultPosition();    // Make sure a turned on marker starts at its default position


            base.MarkerStateValueChanged(sender, args);
        }
        #endregion
    }
}
