/*
 * Adds band marker functions (noise, band power and band density) on top of a spectrum marker
 * handler. InitializeLocal looks up every parameter in the shared data dictionary, and
 * InitializeEvents then subscribes to the function type array and the band edge arrays fetched
 * there. Band edges are not stored independently: they are derived from the marker X position plus
 * or minus half the band span. Editing an edge therefore clamps it against the other edge,
 * recenters the marker and rewrites the span. When a function is on, Y readouts and delta values
 * come from CalculateMarkerFunctionY, which picks a noise bandwidth factor and passes the trace to
 * the frequency-domain calculation routines.
 */
using System;
using System.Linq;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class MonitorSpectrumMarkerDataHandler : MarkerDataHandlerSpectrum
    {
        public const int MARKER_NUM = 12;
        /// <summary>
        /// Noise bandwidth factor used for swept acquisition when the current RBW has no entry in
        /// m_noiseTable.
        /// </summary>
        const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Fixed noise bandwidth factor used for FFT acquisition, which skips the table lookup
        /// entirely.
        /// </summary>
        const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;

        IEnumParameterArray m_markerFuncTypeArray;
        IDoubleParameterArray m_bandSpanArray;
        IDoubleParameterArray m_bandRightArray;
        IDoubleParameterArray m_bandLeftArray;
        IDoubleParameter m_rbw;
        IDoubleParameter m_vbw;
        IDoubleParameter m_sweepTime;
        IIntParameter m_sweepPoints;
        IEnumParameter m_sweepTypeUI;
        IEnumParameterArray _detectorArray;
        /// <summary>
        /// While this flag is true, both function Y readouts return NaN instead of a computed
        /// value.
        /// </summary>
        IBooleanParameter m_dirtyFlag;
        /// <summary>
        /// Maps RBW values to noise bandwidth factors; lookup is by exact key, so an RBW with no
        /// matching entry falls back to NOISEBW_FACTOR_DEFAULT.
        /// </summary>
        System.Collections.Hashtable m_noiseTable;

        public MonitorSpectrumMarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic)
        { }

        /// <summary>
        /// Resolves the parameters that InitializeEvents and the Y calculations depend on, after
        /// the base handler has resolved its own.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerFunctionType);
            m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan);
            m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight);
            m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft);
            m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
            m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");
            m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            _detectorArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray);
            m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            // The platform database must contain an "RbwGaussianNoiseBwFactor" entry that is a
            // Hashtable; otherwise this cast or lookup fails during initialization.
            m_noiseTable = (System.Collections.Hashtable)_dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase")["RbwGaussianNoiseBwFactor"];
        }

        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            _eventConnectionManager.Add(m_markerFuncTypeArray, new EventHandler(MarkerFuncTypeValueChanged));
            // Each band edge array is registered for both value-changed and touched events, so the
            // same handler runs even when a value is set without changing.
            _eventConnectionManager.Add(m_bandRightArray, new EventHandler(BandRightDataTouchedOrChanged));
            _eventConnectionManager.AddToDataTouched(m_bandRightArray, new EventHandler(BandRightDataTouchedOrChanged));
            _eventConnectionManager.Add(m_bandLeftArray, new EventHandler(BandLeftDataTouchedOrChanged));
            _eventConnectionManager.AddToDataTouched(m_bandLeftArray, new EventHandler(BandLeftDataTouchedOrChanged));
        }

        /// <summary>
        /// Seeds the band span when a function is first enabled, and forces the marker on and
        /// Normal for any function other than Off.
        /// </summary>
        void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            // FindIndex maps the parameter that raised the event back to its marker slot; every
            // array here uses the same slot index.
            int index = m_markerFuncTypeArray.FindIndex(sender);

            //set default value of band span as 5% of span.
            if (m_markerFuncTypeArray[index].PreviousValue.Equals(MarkerFunctionType.Off))
            {
                // Runs only on a transition from Off. Example: a 10 MHz span gives a 500 kHz band
                // span, and switching between two non-Off functions keeps the existing band span.
                m_bandSpanArray[index].Value = m_span.Value * .05;
            }

            if (!m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {//Turn on marker state and marker type as normal when other than Off was selected.
                MarkerStateDataArray[index].Value = true;
                if (GetMarkerType(index) != MarkerType.Normal)
                {
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                }
            }
        }

        /// <summary>
        /// Applies a new right edge while keeping the left edge fixed; it is ignored while the
        /// marker or its function is off.
        /// </summary>
        void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandRightArray.FindIndex(sender);
            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double bandRight = m_bandRightArray[index].Value;
                // The left edge is derived from the current X and span, before either is updated
                // below.
                double bandleft = GetBandLeft(index);

                // Example: left edge 100 MHz and 90 MHz entered for the right edge gives right 100
                // MHz, span 0 and marker X 100 MHz.
                if (bandRight < bandleft)
                {
                    m_bandRightArray[index].Value = bandleft;
                    bandRight = bandleft;
                }

                // Example: left 100 MHz and right 110 MHz give marker X 105 MHz and band span 10
                // MHz. This keeps GetBandLeft and GetBandRight consistent with the entered edges.
                SetMarkerAbsXPosition(index, (bandleft + bandRight) / 2.0);
                m_bandSpanArray[index].Value = bandRight - bandleft;
            }
        }

        /// <summary>
        /// Mirror of the right-edge handler: the right edge stays fixed and the left edge is
        /// clamped so it never exceeds it.
        /// </summary>
        void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = m_bandLeftArray.FindIndex(sender);
            if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
            {
                double bandright = GetBandRight(index);
                double bandLeft = m_bandLeftArray[index].Value;

                if (bandLeft > bandright)
                {
                    m_bandLeftArray[index].Value = bandright;
                    bandLeft = bandright;
                }

                SetMarkerAbsXPosition(index, (bandLeft + bandright) / 2.0);
                m_bandSpanArray[index].Value = bandright - bandLeft;
            }
        }

        /// <summary>
        /// Switching a marker to Delta turns its function Off. Together with
        /// MarkerFuncTypeValueChanged forcing Normal, this keeps band functions and delta markers
        /// from being active on the same marker.
        /// </summary>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);

            int index = MarkerTypeDataArray.FindIndex(sender);

            if (GetMarkerType(index) == MarkerType.Delta)
            {
                m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
            }
        }

        /// <summary>
        /// Also turns the function off on each of the _numOfMarkers slots, so no band function
        /// survives an all-off.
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
        /// Takes a 1-based marker number and moves that marker to the largest point of its own
        /// trace.
        /// </summary>
        public void PeakSearch(int scpiIndex)
        {
            int index = scpiIndex - 1;

            if (!GetMarkerState(index))
            {//Turn on marker state when peak search was pushed on a marker turned off.
                MarkerStateDataArray[index].Value = true;
            }

            // Marker trace numbers are 1-based, while m_resultTraceArray is 0-based.
            int trace = GetMarkerTrace(index) - 1;
            Keysight.Ccl.Api.UI.ListValue traceValue = m_resultTraceArray[trace].Value;
            // An empty trace leaves the marker X index unchanged.
            if (traceValue.Length != 0)
            {
                double maxAmp = double.MinValue;
                int peakIndex = -1;
                for (int i = 0; i < traceValue.Length; i++)
                {
                    // The strict comparison keeps the first of equal maxima. Example: values -50,
                    // -20, -20 give peakIndex 1.
                    if (Convert.ToDouble(traceValue[i], System.Globalization.CultureInfo.InvariantCulture) > maxAmp)
                    {
                        maxAmp = Convert.ToDouble(traceValue[i], System.Globalization.CultureInfo.InvariantCulture);
                        peakIndex = i;
                    }
                }

                MarkerXIndexDataArray[index].Value = peakIndex;
            }
        }

        public double GetBandSpan(int index)
        {
            return m_bandSpanArray[index].Value;
        }

        /// <summary>
        /// Example: X at 1 GHz with a 20 MHz band span gives 1.01 GHz. The result is NaN while the
        /// marker is off.
        /// </summary>
        public double GetBandRight(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) + m_bandSpanArray[index].Value / 2.0;
            }

            return Double.NaN;
        }

        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) - m_bandSpanArray[index].Value / 2.0;
            }

            return Double.NaN;
        }

        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
        }

        /// <summary>
        /// Returns the display Y value: the band average plus the noise correction when a function
        /// is on, and the base value otherwise.
        /// </summary>
        public override double GetMarkerAbsYPosition(int index)
        {
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                return base.GetMarkerAbsYPosition(index);
            }

            Keysight.Ccl.Api.UI.ListValue traceValue = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

            // An off marker or an empty trace gives NaN before any calculation is attempted.
            if (GetMarkerState(index) == false || traceValue.Length == 0)
            {
                return Double.NaN;
            }


            if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) ||
                !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value) ||
                m_dirtyFlag.Value)
            {
                // Return NAN if the marker is out of span or dirty.
                return Double.NaN;
            }

            double outY = 0;
            double outAverage = 0;
            double outCorrection = 0;
            CalculateMarkerFunctionY(index, out outY, out outAverage, out outCorrection);

            // Display Y is average plus correction; GetMarkerScpiY returns the separate result
            // value from the same calculation.
            return outAverage + outCorrection;
        }

        /// <summary>
        /// Mirrors GetMarkerAbsYPosition with the same NaN conditions, but returns the result
        /// output of the calculation.
        /// </summary>
        public override double GetMarkerScpiY(int index)
        {
            if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                return base.GetMarkerScpiY(index);
            }

            Keysight.Ccl.Api.UI.ListValue traceValue = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;

            if (GetMarkerState(index) == false || traceValue.Length == 0)
            {
                return Double.NaN;
            }

            if (!HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), m_centerFrequency.Value, m_span.Value) ||
                !HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), m_centerFrequency.Value, m_span.Value) ||
                m_dirtyFlag.Value)
            {
                // Return NAN if the marker is out of span or dirty.
                return Double.NaN;
            }

            double outY = 0;
            double outAverage = 0;
            double outCorrection = 0;
            CalculateMarkerFunctionY(index, out outY, out outAverage, out outCorrection);

            return outY;
        }

        /// <summary>
        /// When the reference marker has a function on, the delta is this marker's display Y minus
        /// the reference marker's SCPI Y.
        /// </summary>
        protected override double CalculateDeltaValue(int markerIndex, int refMarker)
        {
            if (m_markerFuncTypeArray[refMarker].Value.Equals(MarkerFunctionType.Off))
            {
                return base.CalculateDeltaValue(markerIndex, refMarker);
            }
            else
            {
                return GetMarkerAbsYPosition(markerIndex) - GetMarkerScpiY(refMarker);
            }
        }

        /// <summary>
        /// Chooses a noise bandwidth from the acquisition type and RBW, then hands the marker's
        /// trace, band centre and band span to the calculation routine for the function type.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double _noiseBwFactor;

            if (m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft))
            {
                _noiseBwFactor = FFT_NORMFACTOR_GAUSSIAN;
            }
            else
            {
                if (m_noiseTable.Contains(m_rbw.Value))
                {
                    _noiseBwFactor = Convert.ToDouble(m_noiseTable[this.m_rbw.Value], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    _noiseBwFactor = NOISEBW_FACTOR_DEFAULT;
                }
            }

            // Example: RBW 1 kHz with the default factor 1.06 gives a 1060 Hz noise bandwidth.
            double noiseBw = _noiseBwFactor * m_rbw.Value;

            Keysight.Ccl.Api.UI.ListValue data = m_resultTraceArray[GetMarkerTrace(index) - 1].Value;
            MarkerFunctionType markerFuncType = (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
            switch (markerFuncType)
            {
                case MarkerFunctionType.Noise:
                    // Power scaling is requested only for FFT acquisition.
                    bool scaledByPower = m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft);

                    FreqDomainMarkerFunctionCalculation.MarkerNoise(
                        data,
                        scaledByPower,
                        m_centerFrequency.Value,
                        m_span.Value,
                        m_rbw.Value,
                        noiseBw,
                        m_vbw.Value,
                        m_sweepTime.Value,
                        m_sweepPoints.Value,
                        (Detector)_detectorArray[GetMarkerTrace(index) - 1].Value,
                        AverageType.Rms,
                        GetMarkerAbsXPosition(index),
                        GetBandSpan(index),
                        out average,
                        out correction,
                        out result);
                    break;
                case MarkerFunctionType.BandPower:
                    FreqDomainMarkerFunctionCalculation.BandPower(
                        data,
                        m_centerFrequency.Value,
                        m_span.Value,
                        noiseBw,
                        m_sweepPoints.Value,
                        AverageType.Rms,
                        GetMarkerAbsXPosition(index),
                        GetBandSpan(index),
                        out average,
                        out result);

                    // Band power and band density produce no correction, so display Y equals the
                    // band average.
                    correction = 0;

                    break;
                case MarkerFunctionType.BandDensity:
                    FreqDomainMarkerFunctionCalculation.BandDensity(
                        data,
                        m_centerFrequency.Value,
                        m_span.Value,
                        noiseBw,
                        m_sweepPoints.Value,
                        AverageType.Rms,
                        GetMarkerAbsXPosition(index),
                        GetBandSpan(index),
                        out average,
                        out result);

                    correction = 0;

                    break;
                default:
                    // Off also lands here, which is why each caller returns early for Off before
                    // calling this method.
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }
    }
}
