/*
 * Maps marker positions to and from result-trace indices for the EVM measurement's traces, reads
 * marker Y values, and moves markers by peak search. Each trace kind has its own X unit: a carrier
 * index, a signed offset or frequency for the MER trace, a frequency for the spectrum, or a time
 * for amplitude versus time. MarkerAbsXFromXIndex and TraceIndexFromAbsX convert between that unit
 * and an index into the fetched result list. The per-marker sub-carrier array holds that index;
 * the overridden change handlers refresh it from the marker's absolute X through
 * updateSubCarrierArrayFromXArray, and GetMarkerAbsYList reads Y data at it. When a marker's trace
 * or the MER X scale changes, updateXArrayFromMarkerTrace and updateMERXArrayFromXcaleType rewrite
 * X from the old unit into the new one.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Marker handling for the traces of the EVM measurement.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Marker count exposed to other code; nothing in this class reads it.
        /// </summary>
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// Time per trace index for the amplitude-versus-time trace: X = (index - 1890) *
        /// xDeltaStep.
        /// </summary>
        private const double xDeltaStep = 1.3227513227513228e-07;
        /// <summary>
        /// Upper bound on the number of I/Q pairs read from the constellation result, both for Y
        /// lookup and for peak search.
        /// </summary>
        private const int numOfCarr = 3780;
        /// <summary>
        /// Frequency per carrier step on the MER trace when its X scale is frequency, so a carrier
        /// offset of 5 maps to center + 10000.
        /// </summary>
        private const double CarrierSpacing_2k = 2000.0;
        /// <summary>
        /// Frequency per index step on the spectrum trace, where index 2708 maps to the center
        /// frequency.
        /// </summary>
        private const double CarrierSpacing = 1845.703125;
        private const int numOfBin = 5417;

        /// <summary>
        /// Per-marker integer index into the result list of the marker's trace; GetMarkerAbsYList
        /// reads Y data at this index, so it must be kept in step with the marker X.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;

        /// <summary>
        /// Selects the range and limit that GetPeakIndex uses when it scans a trace.
        /// </summary>
        public enum MarkerNextPeakSearchMode : int
        {
            /// <summary>
            /// Largest value over the whole trace.
            /// </summary>
            AllMax = 0,
            /// <summary>
            /// Smallest value over the whole trace.
            /// </summary>
            AllMin = 1,
            /// <summary>
            /// Largest value anywhere that is strictly below the value at the marker's current
            /// index.
            /// </summary>
            NextAll = 2,
            /// <summary>
            /// Like NextAll, but only at indices right of the marker.
            /// </summary>
            NextRight = 3,
            /// <summary>
            /// Like NextAll, but only at indices left of the marker.
            /// </summary>
            NextLeft = 4,
        }

        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }

        /// <summary>
        /// Runs the base setup first, then looks up the sub-carrier array; every method that reads
        /// or writes sub-carriers depends on this lookup having run.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            m_markerXSubCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("MarkerXSubCarrier");
        }

        /// <summary>
        /// Read on each call rather than cached, so conversions always use the current center
        /// frequency.
        /// </summary>
        private double GetCenterFrequency()
        {
            return ((IParameter<double>)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency")).Value;
        }

        /// <summary>
        /// Compares the current X scale setting with the given value; the MER trace's X conversions
        /// branch on it.
        /// </summary>
        private bool IsXScaleType(XScaleType scaleType)
        {
            return ((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("XScaleType")).Value.Equals(scaleType);
        }

        /// <summary>
        /// Compares the current Y scale setting with the given value; it decides which of two
        /// result lists the MER trace reads.
        /// </summary>
        private bool IsYScaleType(ScaleType scaleType)
        {
            return ((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("YScaleType")).Value.Equals(scaleType);
        }

        private MarkerTrace GetTraceValue(int index)
        {
            return (MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).Value;
        }

        /// <summary>
        /// The trace value before its latest change, used by updateXArrayFromMarkerTrace to tell
        /// which unit the current X is still in.
        /// </summary>
        private MarkerTrace GetPreviousTraceValue(int index)
        {
            return (MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue;
        }

        /// <summary>
        /// Writes go straight to the parameter, so any handlers attached to it may run.
        /// </summary>
        private void SetMarkerX(int index, double value)
        {
            ((IParameter<double>)MarkerXDataArray[index]).Value = value;
        }

        /// <summary>
        /// Reads the absolute X kept by the base class, which the conversions here treat as the
        /// marker's position in its trace's unit.
        /// </summary>
        private double GetMarkerAbsX(int index)
        {
            return ((IParameter<double>)MarkerAbsXArray[index]).Value;
        }

        private void SetSubCarrier(int index, int value)
        {
            ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = value;
        }

        /// <summary>
        /// True only when the marker type is Delta; Normal and Off both give false.
        /// </summary>
        private bool IsDeltaMarker(int index)
        {
            return ((IDataObject)MarkerTypeDataArray[index]).Value.Equals(MarkerType.Delta);
        }

        /// <summary>
        /// Normal markers report their absolute X; Delta markers report their absolute X minus the
        /// reference's, but only when CheckXDiffMarkerValid accepts the pair of traces; any other
        /// type gives NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            if (GetMarkerType(index) == MarkerType.Delta)
            {
                // Marker references are 1-based, so subtracting 1 gives the array index.
                int refIndex = GetMarkerReference(index) - 1;
                MarkerTrace trace = GetTraceValue(index);
                MarkerTrace refTrace = GetTraceValue(refIndex);
                if (CheckXDiffMarkerValid(trace, refTrace))
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
                }
                return double.NaN;
            }
            return double.NaN;
        }

        /// <summary>
        /// Returns the stored sub-carrier index as a double, or NaN while the marker is Off.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (GetMarkerType(index) == MarkerType.Off)
            {
                return double.NaN;
            }
            return ((IParameter<int>)m_markerXSubCarrierArray[index]).Value;
        }

        /// <summary>
        /// X differences are only meaningful between traces whose X units match: the four
        /// carrier-index traces pair with the Amp, Phase or GD carrier traces or with a reference
        /// trace whose enum value is 0, and each remaining trace pairs only with itself; unlisted
        /// traces are never valid.
        /// </summary>
        private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool valid = false;
            switch (traceType)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                if (refTraceType == MarkerTrace.AmpVsCarr || refTraceType == MarkerTrace.PhaseVsCarr
                    || refTraceType == MarkerTrace.GDVsCarr || refTraceType == 0)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.MERVsCarr:
                if (refTraceType == MarkerTrace.MERVsCarr)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.Spectrum:
                if (refTraceType == MarkerTrace.Spectrum)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.AmpVsTime:
                if (refTraceType == MarkerTrace.AmpVsTime)
                {
                    valid = true;
                }
                break;
            }
            return valid;
        }

        /// <summary>
        /// Converts a result-list index into the X unit of the marker's trace; TraceIndexFromAbsX
        /// is its inverse.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            MarkerTrace trace = GetTraceValue(markerIndex);
            double absX = 0.0;
            double centerFreq = GetCenterFrequency();
            switch (trace)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                // The carrier-index traces use the index itself as X.
                absX = xIndex;
                break;
            case MarkerTrace.MERVsCarr:
                // The MER trace's X is an offset from index 1890; in frequency scale it is then
                // scaled: index 1900 gives offset 10 and center + 20000.
                absX = xIndex - 1890.0;
                if (IsXScaleType(XScaleType.Freq))
                {
                    absX = centerFreq + absX * CarrierSpacing_2k;
                }
                break;
            case MarkerTrace.Spectrum:
                // Index 2708 sits at the center frequency: index 2710 gives center + 3691.40625.
                absX = centerFreq + (xIndex - 2708.0) * CarrierSpacing;
                break;
            case MarkerTrace.AmpVsTime:
                // Index 1890 is time 0; index 1891 gives one xDeltaStep.
                absX = (xIndex - 1890.0) * xDeltaStep;
                break;
            default:
                absX = 0.0;
                break;
            }
            return absX;
        }

        /// <summary>
        /// Converts one MER marker's X between carrier offset and frequency after the X scale
        /// setting changes, using the scale that is now set to pick the direction.
        /// </summary>
        public void updateMERXArrayFromXcaleType(int index)
        {
            ((IDataObject)MarkerXDataArray[index]).DataTouched -= MarkerXDataTouchedOrChanged;
            // The DataTouched handler is detached above so that this rewrite does not trigger a
            // sub-carrier recalculation while X is still in the old unit; it is attached again
            // once the write is done.
            double centerFreq = GetCenterFrequency();
            if (IsXScaleType(XScaleType.Carrier))
            {
                // Frequency to carrier offset, rounded: center + 10000 becomes 5.
                SetMarkerX(index, (int)Math.Round((GetMarkerXData(index) - centerFreq) / CarrierSpacing_2k));
            }
            else
            {
                // Carrier offset to frequency: 5 becomes center + 10000.
                SetMarkerX(index, centerFreq + GetMarkerXData(index) * CarrierSpacing_2k);
            }

            ((IDataObject)MarkerXDataArray[index]).DataTouched += MarkerXDataTouchedOrChanged;
        }

        /// <summary>
        /// Rewrites a marker's X after its trace changes, converting from the previous trace's unit
        /// (GetPreviousTraceValue) into the new trace's unit. subcarrUpdateFlag also sets the
        /// sub-carrier inside each branch. Each SetMarkerX call is read back by the next step, so
        /// chained conversions build on one another.
        /// </summary>
        public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag)
        {
            MarkerTrace tr = GetTraceValue(index);
            double centerFreq = GetCenterFrequency();
            switch (tr)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                // From the spectrum: X = center - 3691.40625 gives index 2708 - 2 = 2706.
                if (GetPreviousTraceValue(index) == MarkerTrace.Spectrum)
                {
                    SetMarkerX(index, 2708.0 - Math.Round((centerFreq - GetMarkerXData(index)) / CarrierSpacing));
                }
                else if (GetPreviousTraceValue(index) == MarkerTrace.AmpVsTime)
                {
                    // From amplitude versus time: a time of 3 * xDeltaStep gives index 1893.
                    SetMarkerX(index, 1890.0 + Math.Round(GetMarkerXData(index) / xDeltaStep));
                }
                else if (GetPreviousTraceValue(index) == MarkerTrace.MERVsCarr)
                {
                    // A frequency-scale MER value is first turned into a carrier offset; the next
                    // line then adds 1890 to whatever offset is now stored, in either scale.
                    if (IsXScaleType(XScaleType.Freq))
                    {
                        SetMarkerX(index, (int)Math.Round((GetMarkerXData(index) - centerFreq) / CarrierSpacing_2k));
                    }
                    SetMarkerX(index, GetMarkerXData(index) + 1890.0);
                }
                // The carrier-index traces use X itself as the sub-carrier.
                if (subcarrUpdateFlag)
                {
                    SetSubCarrier(index, (int)GetMarkerXData(index));
                }
                break;
            case MarkerTrace.MERVsCarr:
                // Spectrum and amplitude-versus-time values are first turned into a result index,
                // then shifted by 1890 into a MER offset, and, in frequency scale, turned into a
                // frequency from that offset.
                if (GetPreviousTraceValue(index) == MarkerTrace.Spectrum)
                {
                    //Convert from Spectrum SubCarrier
                    int markX = 2708 - (int)Math.Round((centerFreq - GetMarkerXData(index)) / CarrierSpacing);
                    SetMarkerX(index, markX - 1890);
                    if (IsXScaleType(XScaleType.Freq))
                    {
                        SetMarkerX(index, centerFreq + GetMarkerXData(index) * CarrierSpacing_2k);
                    }

                }
                else if (GetPreviousTraceValue(index) == MarkerTrace.AmpVsTime)
                {
                    //Convert from AmpVsTime SubCarrier
                    int markX = 1890 + (int)Math.Round(GetMarkerXData(index) / xDeltaStep);
                    SetMarkerX(index, markX - 1890);
                    if (IsXScaleType(XScaleType.Freq))
                    {
                        SetMarkerX(index, centerFreq + GetMarkerXData(index) * CarrierSpacing_2k);
                    }

                }
                else if (GetPreviousTraceValue(index) != MarkerTrace.MERVsCarr)
                {
                    SetMarkerX(index, GetMarkerXData(index) - 1890.0);
                    if (IsXScaleType(XScaleType.Freq))
                    {
                        SetMarkerX(index, centerFreq + GetMarkerXData(index) * CarrierSpacing_2k);
                    }
                }
                if (subcarrUpdateFlag)
                {
                    if (IsXScaleType(XScaleType.Carrier))
                    {
                        SetSubCarrier(index, (int)GetMarkerXData(index));
                    }
                    else
                    {
                        SetSubCarrier(index, (int)((GetMarkerXData(index) - centerFreq) / CarrierSpacing_2k));
                    }
                }
                break;
            case MarkerTrace.Spectrum:
                // Nothing changes when the trace stays Spectrum, since X is already a spectrum
                // frequency.
                if (GetPreviousTraceValue(index) != MarkerTrace.Spectrum)
                {
                    if (GetPreviousTraceValue(index) == MarkerTrace.AmpVsTime)
                    {
                        // Time to index, then index to spectrum frequency: index 2706 gives center
                        // - 2 * CarrierSpacing.
                        int markX = 1890 + (int)Math.Round(GetMarkerXData(index) / xDeltaStep, 0);
                        if (subcarrUpdateFlag)
                        {
                            SetSubCarrier(index, markX);
                        }
                        SetMarkerX(index, centerFreq - (2708 - markX) * CarrierSpacing);
                    }
                    else if (GetPreviousTraceValue(index) == MarkerTrace.MERVsCarr)
                    {
                        int markX = 0;
                        // A MER value becomes an index by adding 1890, after rounding a frequency
                        // back to an offset when in frequency scale.
                        if (IsXScaleType(XScaleType.Carrier))
                        {
                            markX = (int)GetMarkerXData(index) + 1890;
                        }
                        else
                        {
                            int markSubCarr = (int)Math.Round((GetMarkerXData(index) - centerFreq) / CarrierSpacing_2k);
                            markX = markSubCarr + 1890;
                        }

                        if (subcarrUpdateFlag)
                        {
                            SetSubCarrier(index, markX);
                        }
                        SetMarkerX(index, centerFreq - (2708 - markX) * CarrierSpacing);
                    }
                    else
                    {
                        // For a carrier-index previous trace, X is already an index and is mapped
                        // straight to a frequency.
                        if (subcarrUpdateFlag)
                        {
                            SetSubCarrier(index, (int)GetMarkerXData(index));
                        }
                        SetMarkerX(index, centerFreq - (2708.0 - GetMarkerXData(index)) * CarrierSpacing);
                    }
                }
                break;
            case MarkerTrace.AmpVsTime:
                if (GetPreviousTraceValue(index) == MarkerTrace.Spectrum)
                {
                    // Spectrum frequency to index, then index to time: index 1893 gives 3 *
                    // xDeltaStep.
                    int markX = 2708 - (int)Math.Round((centerFreq - GetMarkerXData(index)) / CarrierSpacing, 0);
                    if (subcarrUpdateFlag)
                    {
                        SetSubCarrier(index, markX);
                    }
                    SetMarkerX(index, (markX - 1890) * xDeltaStep);
                }
                else if (GetPreviousTraceValue(index) != MarkerTrace.AmpVsTime)
                {
                    if (GetPreviousTraceValue(index) == MarkerTrace.MERVsCarr)
                    {
                        int markX = 0;
                        if (IsXScaleType(XScaleType.Carrier))
                        {
                            markX = (int)GetMarkerXData(index) + 1890;
                        }
                        else
                        {
                            int markSubCarr = (int)Math.Round((GetMarkerXData(index) - centerFreq) / CarrierSpacing_2k);
                            markX = markSubCarr + 1890;
                        }

                        if (subcarrUpdateFlag)
                        {
                            SetSubCarrier(index, markX);
                        }
                        SetMarkerX(index, (markX - 1890) * xDeltaStep);
                    }
                    else
                    {
                        if (subcarrUpdateFlag)
                        {
                            SetSubCarrier(index, (int)GetMarkerXData(index));
                        }
                        SetMarkerX(index, (GetMarkerXData(index) - 1890.0) * xDeltaStep);
                    }
                }
                break;
            }
            // Runs in every case, recomputing this marker's sub-carrier, and those of coupled
            // markers, from the absolute X.
            updateSubCarrierArrayFromXArray(index);
        }

        /// <summary>
        /// Places a marker at the default X for its trace, with the matching sub-carrier index, so
        /// that X and sub-carrier start out consistent under the conversions in
        /// MarkerAbsXFromXIndex.
        /// </summary>
        public void initializeXArrayFromMarkerTrace(int index)
        {
            MarkerTrace tr = GetTraceValue(index);
            double centerFreq = GetCenterFrequency();
            switch (tr)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                SetMarkerX(index, 0.0);
                SetSubCarrier(index, 0);
                break;
            case MarkerTrace.MERVsCarr:
                if (IsXScaleType(XScaleType.Carrier))
                {
                    SetMarkerX(index, 0.0);
                }
                else
                {
                    SetMarkerX(index, centerFreq);
                }
                // Index 1890 corresponds to MER offset 0, or to the center frequency in frequency
                // scale.
                SetSubCarrier(index, 1890);
                break;
            case MarkerTrace.Spectrum:
                SetMarkerX(index, centerFreq);
                // Index 2708 corresponds to the center frequency on the spectrum.
                SetSubCarrier(index, 2708);
                break;
            case MarkerTrace.AmpVsTime:
                SetMarkerX(index, 0.0);
                SetSubCarrier(index, 1890);
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Inverse of MarkerAbsXFromXIndex, rounding to a whole index for traces whose X is a
        /// frequency or time, so that a peak search can start from the marker's current position.
        /// </summary>
        private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {
            double centerFreq = GetCenterFrequency();
            double xs = 0.0;

            switch (trace)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                xs = absX;
                break;
            case MarkerTrace.MERVsCarr:
                if (IsXScaleType(XScaleType.Freq))
                {
                    // Frequency scale is first turned into a rounded carrier offset, so center +
                    // 10000 gives 5 and then index 1895.
                    absX = Math.Round((absX - centerFreq) / CarrierSpacing_2k);
                }
                xs = absX + 1890.0;
                break;
            case MarkerTrace.Spectrum:
                // center + 3691.40625 gives round(-2) = -2, so index 2710.
                xs = (2708.0 - Math.Round((centerFreq - absX) / CarrierSpacing));
                break;
            case MarkerTrace.AmpVsTime:
                xs = (1890.0 + Math.Round(absX / xDeltaStep));
                break;
            default:
                xs = 0.0;
                break;
            }

            return xs;
        }

        /// <summary>
        /// Coarse X step for the selected marker's trace, as a multiple of GetMarkerXRpgStep where
        /// X is a frequency or time: 100 * 1845.703125 = 184570.3125 for the spectrum and 500 *
        /// 2000 = 1000000 for MER in frequency scale. Carrier-index traces use 500 index steps.
        /// </summary>
        public double GetMarkerXStep()
        {
            // SelectedMarker is 1-based, so 1 is subtracted to reach the array entry.
            int m = ((IParameter<int>)SelectedMarker).Value;
            MarkerTrace iTr = GetTraceValue(m - 1);
            double step = 500.0;
            switch (iTr)
            {
            case MarkerTrace.Polar:
                step = 500.0;
                break;
            case MarkerTrace.MERVsCarr:
                {
                    if (IsXScaleType(XScaleType.Carrier))
                    {
                        step = 500.0;
                    }
                    else
                    {
                        step = 500.0 * GetMarkerXRpgStep();
                    }
                }
                break;
            case MarkerTrace.Spectrum:
                step = 100.0 * GetMarkerXRpgStep();
                break;
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                step = 500.0;
                break;
            case MarkerTrace.AmpVsTime:
                step = 100.0 * GetMarkerXRpgStep();
                break;
            default:
                break;
            }
            return step;
        }

        /// <summary>
        /// Fine X step of one result index in the selected marker's trace unit: 1 for carrier
        /// indices and MER carrier scale, otherwise the frequency or time per index.
        /// </summary>
        public double GetMarkerXRpgStep()
        {
            int m = ((IParameter<int>)SelectedMarker).Value;
            MarkerTrace iTr = GetTraceValue(m - 1);
            double step = 1;
            switch (iTr)
            {
            case MarkerTrace.Polar:
                step = 1;
                break;
            case MarkerTrace.MERVsCarr:
                {
                    if (IsXScaleType(XScaleType.Carrier))
                    {
                        step = 1;
                    }
                    else
                    {
                        step = CarrierSpacing_2k;
                    }
                    break;
                }
            case MarkerTrace.Spectrum:
                step = CarrierSpacing;
                break;
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                step = 1;
                break;
            case MarkerTrace.AmpVsTime:
                step = xDeltaStep;
                break;
            default:
                break;
            }

            return step;
        }

        /// <summary>
        /// Picks the fetched result list for the marker's trace and reads the value at its
        /// sub-carrier index. Polar gives two values (the I/Q pair), every other known trace gives
        /// one, and an unknown trace gives two NaNs.
        /// </summary>
        public ListValue GetMarkerAbsYList(int index)
        {
            MarkerTrace trace = GetTraceValue(index);
            int subCarrier = ((IParameter<int>)m_markerXSubCarrierArray[index]).Value;
            SAListParameterArray<float> results = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            // Result lists are addressed by fixed positions; GetResultTraceIndex uses the same
            // positions for peak search.
            SAListParameter<float> constellation = results[2];
            SAListParameter<float> merVsCarrier;
            // The MER trace reads one of two result lists, chosen by the Y scale.
            if (IsYScaleType(ScaleType.MER))
            {
                merVsCarrier = results[3];
            }
            else
            {
                merVsCarrier = results[9];
            }
            SAListParameter<float> spectrum = results[4];
            SAListParameter<float> ampVsCarrier = results[5];
            SAListParameter<float> phaseVsCarrier = results[6];
            SAListParameter<float> gdVsCarrier = results[7];
            SAListParameter<float> ampVsTime = results[8];

            float[] values;
            switch (trace)
            {
            case MarkerTrace.Polar:
                {
                    values = new float[2];
                    // The constellation holds interleaved pairs, so its carrier count is half its
                    // length, capped at numOfCarr: a length of 7560 gives 3780, and sub-carrier 10
                    // reads elements 20 and 21.
                    int carrierCount = ((ListValue)constellation.Value).Length / 2 < numOfCarr
                        ? ((ListValue)constellation.Value).Length / 2
                        : numOfCarr;
                    if (subCarrier >= 0 && subCarrier < carrierCount)
                    {
                        values[0] = constellation.Value[subCarrier * 2];
                        values[1] = constellation.Value[subCarrier * 2 + 1];
                    }
                    else
                    {
                        values[0] = float.NaN;
                        values[1] = float.NaN;
                    }
                }
                break;
            case MarkerTrace.MERVsCarr:
                values = CheckTraceLengthAndGetData(merVsCarrier.Value, subCarrier);
                break;
            case MarkerTrace.Spectrum:
                values = CheckTraceLengthAndGetData(spectrum.Value, subCarrier);
                break;
            case MarkerTrace.AmpVsCarr:
                values = CheckTraceLengthAndGetData(ampVsCarrier.Value, subCarrier);
                break;
            case MarkerTrace.PhaseVsCarr:
                values = CheckTraceLengthAndGetData(phaseVsCarrier.Value, subCarrier);
                break;
            case MarkerTrace.GDVsCarr:
                values = CheckTraceLengthAndGetData(gdVsCarrier.Value, subCarrier);
                break;
            case MarkerTrace.AmpVsTime:
                values = CheckTraceLengthAndGetData(ampVsTime.Value, subCarrier);
                break;
            default:
                values = new float[2];
                values[0] = float.NaN;
                values[1] = float.NaN;
                break;
            }
            return new ListValue(values);
        }

        /// <summary>
        /// Returns a one-element array with the value at traceIndex, or NaN when the index is
        /// negative or past the end.
        /// </summary>
        private float[] CheckTraceLengthAndGetData(ListValue trace, int traceIndex)
        {
            float[] data = new float[1];
            if (traceIndex < trace.Length && traceIndex >= 0)
            {
                data[0] = (float)trace[traceIndex];
            }
            else
            {
                data[0] = float.NaN;
            }
            return data;
        }

        /// <summary>
        /// Subtracts the reference marker's Y values from this marker's element by element when
        /// CheckYDiffMarkerValid accepts the pair of traces: values 30.5 and 28.0 give 2.5.
        /// Otherwise it returns two NaNs.
        /// </summary>
        public ListValue GetMarkerDeltaYList(int index)
        {
            int refIndex = GetMarkerReference(index) - 1;
            MarkerTrace trace = GetTraceValue(index);
            MarkerTrace refTrace = GetTraceValue(refIndex);
            if (CheckYDiffMarkerValid(trace, refTrace))
            {
                ListValue values = GetMarkerAbsYList(index);
                ListValue refValues = GetMarkerAbsYList(refIndex);
                float[] deltas = new float[values.Length];
                for (int i = 0; i < deltas.Length; i++)
                {
                    deltas[i] = (float)values[i] - (float)refValues[i];
                }
                return new ListValue(deltas);
            }
            float[] invalid = new float[2];
            invalid[0] = float.NaN;
            invalid[1] = float.NaN;
            return new ListValue(invalid);
        }

        /// <summary>
        /// Y differences are allowed only where the Y quantities are compatible: MER, spectrum,
        /// carrier amplitude and time amplitude mix freely, phase and group delay pair only with
        /// themselves, and Polar pairs only with a reference trace whose enum value is 0.
        /// </summary>
        private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool valid = false;
            switch (traceType)
            {
            case MarkerTrace.Polar:
                if (refTraceType == 0)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.MERVsCarr:
            case MarkerTrace.Spectrum:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.AmpVsTime:
                if (refTraceType == MarkerTrace.MERVsCarr || refTraceType == MarkerTrace.Spectrum
                    || refTraceType == MarkerTrace.AmpVsCarr || refTraceType == MarkerTrace.AmpVsTime)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.PhaseVsCarr:
                if (refTraceType == MarkerTrace.PhaseVsCarr)
                {
                    valid = true;
                }
                break;
            case MarkerTrace.GDVsCarr:
                if (refTraceType == MarkerTrace.GDVsCarr)
                {
                    valid = true;
                }
                break;
            }
            return valid;
        }

        /// <summary>
        /// Normal markers give absolute Y values, Delta markers give differences from the
        /// reference, and any other type gives two NaNs.
        /// </summary>
        public ListValue GetMarkerYList(int index)
        {
            if (GetMarkerType(index) == MarkerType.Normal)
            {
                return GetMarkerAbsYList(index);
            }
            if (GetMarkerType(index) == MarkerType.Delta)
            {
                return GetMarkerDeltaYList(index);
            }
            float[] invalid = new float[2];
            invalid[0] = float.NaN;
            invalid[1] = float.NaN;
            return new ListValue(invalid);
        }

        public override ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// markNum is 1-based. An Off marker is switched on first, and the search then covers the
        /// whole trace, so the start position does not matter.
        /// </summary>
        public void PeakSearchMax(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            int markPos = 0;
            PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// Starts from the marker's current index, worked out from its absolute X; it stops when
        /// that X is NaN.
        /// </summary>
        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            double markPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markPos))
            {
                return;
            }
            MarkerTrace markTrace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            double markXIndex = TraceIndexFromAbsX(markTrace, markPos);
            // Rounded because the trace index from TraceIndexFromAbsX is a double.
            PeakSearch(markNum, (int)Math.Round(markXIndex), MarkerNextPeakSearchMode.NextAll);
        }

        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            double markPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markPos))
            {
                return;
            }
            MarkerTrace markTrace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            double markXIndex = TraceIndexFromAbsX(markTrace, markPos);
            PeakSearch(markNum, (int)Math.Round(markXIndex), MarkerNextPeakSearchMode.NextRight);
        }

        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            double markPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markPos))
            {
                return;
            }
            MarkerTrace markTrace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            double markXIndex = TraceIndexFromAbsX(markTrace, markPos);
            PeakSearch(markNum, (int)Math.Round(markXIndex), MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// Like PeakSearchMax, but finds the smallest value.
        /// </summary>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            PeakSearch(markNum, 0, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Makes this marker a Delta marker, moves its reference onto the same trace, and places
        /// the reference on the maximum before this marker goes to the minimum; the reference goes
        /// first so the delta X is taken from the reference's new position.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            ((IDataObject)MarkerTypeDataArray[markNum - 1]).Value = MarkerType.Delta;
            int markRef = GetMarkerReference(markNum - 1);
            ((IDataObject)MarkerTraceDataArray[markRef - 1]).Value = (MarkerTrace)GetMarkerTrace(markNum - 1);
            PeakSearchMax(markRef);
            PeakSearchMin(markNum);
        }

        /// <summary>
        /// Finds the target index in the fetched result list of the marker's trace and writes it
        /// back as marker X: the absolute position for a normal marker, or that position minus the
        /// reference marker's absolute X for a delta marker.
        /// </summary>
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            SAListParameterArray<float> results = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            // 2 is the constellation, 3 and 9 MER, 4 spectrum, 5 to 7 the per-carrier traces and 8
            // amplitude versus time, following GetResultTraceIndex.
            int resType = GetResultTraceIndex(markrNum - 1);
            ListValue trace = results[resType].Value;

            if (resType == 2)
            {
                // The search runs over at most numOfCarr points, one per I/Q pair.
                int maxOffset = numOfCarr > trace.Length / 2 ? trace.Length / 2 : numOfCarr;
                float[] values = new float[maxOffset];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = (float)trace[i * 2] * (float)trace[i * 2] + (float)trace[i * 2 + 1] * (float)trace[i * 2 + 1];
                }
                ListValue calcTrace = new ListValue(values);

                double constellationPeakIndex = GetPeakIndex(markPos, searchMode, calcTrace);
                // The constellation branch returns before the delta-marker handling below, so a
                // delta marker on this trace is set here to its offset from its reference.
                if (IsDeltaMarker(markrNum - 1))
                {
                    int markX = GetMarkerReference(markrNum - 1);
                    SetMarkerX(markrNum - 1, MarkerAbsXFromXIndex(markrNum - 1, constellationPeakIndex) - GetMarkerAbsX(markX - 1));
                }
                else
                {
                    SetMarkerX(markrNum - 1, MarkerAbsXFromXIndex(markrNum - 1, constellationPeakIndex));
                }
                return;
            }

            // The other traces are searched directly on their fetched values.
            double peakIndex = GetPeakIndex(markPos, searchMode, trace);
            // A normal marker gets its new absolute X here; a delta marker's X is set below, once
            // the reference position is known.
            if (!IsDeltaMarker(markrNum - 1))
            {
                SetMarkerX(markrNum - 1, MarkerAbsXFromXIndex(markrNum - 1, peakIndex));
            }

            double centerFreq = GetCenterFrequency();
            switch (resType)
            {
            case 3:
            case 9:
                if (IsDeltaMarker(markrNum - 1))
                {
                    int markX = GetMarkerReference(markrNum - 1);
                    if (IsXScaleType(XScaleType.Carrier))
                    {
                        // Carrier scale: peak index 1900 with a reference absolute X of 4 gives 10
                        // - 4 = 6.
                        SetMarkerX(markrNum - 1, peakIndex - 1890.0 - GetMarkerAbsX(markX - 1));
                    }
                    else
                    {
                        // Frequency scale: the peak index becomes a frequency first, so both sides
                        // of the subtraction are frequencies.
                        double resValue = centerFreq + (peakIndex - 1890.0) * CarrierSpacing_2k;
                        SetMarkerX(markrNum - 1, resValue - GetMarkerAbsX(markX - 1));
                    }
                }
                else
                {
                    // For a normal marker, X is written again from the base's absolute X.
                    SetMarkerX(markrNum - 1, GetMarkerAbsX(markrNum - 1));
                }

                break;
            case 4:
                if (IsDeltaMarker(markrNum - 1))
                {
                    int markX = GetMarkerReference(markrNum - 1);
                    // Index to spectrum frequency, as in MarkerAbsXFromXIndex, before subtracting
                    // the reference.
                    double resValue = centerFreq - (2708.0 - peakIndex) * CarrierSpacing;
                    SetMarkerX(markrNum - 1, resValue - GetMarkerAbsX(markX - 1));
                }
                else
                {
                    SetMarkerX(markrNum - 1, GetMarkerAbsX(markrNum - 1));
                }
                break;
            case 5:
            case 6:
            case 7:
                if (IsDeltaMarker(markrNum - 1))
                {
                    int markX = GetMarkerReference(markrNum - 1);
                    // Carrier-index traces subtract the reference directly from the index.
                    SetMarkerX(markrNum - 1, peakIndex - GetMarkerAbsX(markX - 1));
                }
                else
                {
                    SetMarkerX(markrNum - 1, GetMarkerAbsX(markrNum - 1));
                }
                break;
            case 8:
                if (IsDeltaMarker(markrNum - 1))
                {
                    int markX = GetMarkerReference(markrNum - 1);
                    // Index to time, as in MarkerAbsXFromXIndex, before subtracting the reference.
                    double resValue = (peakIndex - 1890.0) * xDeltaStep;
                    SetMarkerX(markrNum - 1, resValue - GetMarkerAbsX(markX - 1));
                }
                else
                {
                    SetMarkerX(markrNum - 1, GetMarkerAbsX(markrNum - 1));
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Maps the marker's trace to its position in the fetched result array; an unknown trace
        /// gives 0.
        /// </summary>
        private int GetResultTraceIndex(int index)
        {
            int resIndex = 0;
            int trace = GetMarkerTrace(index);

            switch ((MarkerTrace)trace)
            {
            case MarkerTrace.Polar:
                resIndex = 2;
                break;
            case MarkerTrace.MERVsCarr:
                if (IsYScaleType(ScaleType.MER))
                {
                    resIndex = 3;
                }
                else
                {
                    resIndex = 9;
                }

                break;
            case MarkerTrace.Spectrum:
                resIndex = 4;
                break;
            case MarkerTrace.AmpVsCarr:
                resIndex = 5;
                break;
            case MarkerTrace.PhaseVsCarr:
                resIndex = 6;
                break;
            case MarkerTrace.GDVsCarr:
                resIndex = 7;
                break;
            case MarkerTrace.AmpVsTime:
                resIndex = 8;
                break;
            default:
                break;
            }

            return resIndex;
        }

        /// <summary>
        /// Returns the index of the extreme value selected by mode, starting from index for the
        /// Next modes. An empty or null trace gives 0, an index past the end gives trace.Length,
        /// and a negative index gives 0.
        /// </summary>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            if (ReferenceEquals(trace, null) || trace.Length == 0) return 0;

            if (index >= trace.Length) return trace.Length;
            if (index < 0) return 0;

            int start = 0;
            int end = 0;
            float peakValue = 0f;
            float maxV = 0f;
            bool isMinSearch = false;

            switch (mode)
            {
            case MarkerNextPeakSearchMode.AllMax:
                start = 0;
                end = trace.Length;
                // The limit is float.MaxValue, so the maximum search excludes only values equal to
                // it.
                maxV = float.MaxValue;
                break;
            case MarkerNextPeakSearchMode.AllMin:
                isMinSearch = true;
                start = 0;
                end = trace.Length;
                maxV = float.MaxValue;
                break;
            case MarkerNextPeakSearchMode.NextAll:
                start = 0;
                end = trace.Length;
                // The Next modes use the current value as a strict upper limit, so they find the
                // next lower peak: with values 5, 9, 7 and the marker on 9, NextAll picks 7 at
                // index 2.
                maxV = (float)trace[index];
                break;
            case MarkerNextPeakSearchMode.NextRight:
                start = index + 1;
                end = trace.Length;
                maxV = (float)trace[index];
                break;
            case MarkerNextPeakSearchMode.NextLeft:
                start = 0;
                // end excludes the marker's own index, so NextLeft scans 0 to index - 1.
                end = index;
                maxV = (float)trace[index];
                break;
            }

            // If no point qualifies, the marker's own index comes back unchanged.
            int peakIndex = index;
            if (isMinSearch)
            {
                peakValue = float.MaxValue;
                // A strict less-than keeps the first of equal minima.
                for (int i = start; i < end; ++i)
                {
                    if ((float)trace[i] < peakValue)
                    {
                        peakIndex = i;
                        peakValue = (float)trace[i];
                    }
                }
            }
            else
            {
                peakValue = float.MinValue;
                for (int i = start; i < end; ++i)
                {
                    // A strict greater-than keeps the first of equal maxima.
                    if (((float)trace[i] > peakValue) &&
                        ((float)trace[i] < maxV))
                    {
                        peakIndex = i;
                        peakValue = (float)trace[i];
                    }
                }
            }

            return peakIndex;
        }

        /// <summary>
        /// When the marker was Off before this change, its X and sub-carrier are set to the trace
        /// default before the base handler runs, so it turns on at a known position.
        /// </summary>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            int index = ((IParameterArray)MarkerStateDataArray).FindIndex(sender);
            if (!((IParameter<bool>)MarkerStateDataArray[index]).PreviousValue)
            {
                initializeXArrayFromMarkerTrace(index);
            }
            base.MarkerStateValueChanged(sender, args);
        }

        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            // After the base handler, the reference marker's sub-carrier is refreshed if that
            // marker is on.
            base.MarkerTypeValueChanged(sender, args);
            int index = ((IParameterArray)MarkerTypeDataArray).FindIndex(sender);
            int refIndex = GetMarkerReference(index) - 1;
            if (((IParameter<bool>)MarkerStateDataArray[refIndex]).Value)
            {
                updateSubCarrierArrayFromXArray(refIndex);
                GetMarkerAbsYList(refIndex);
            }
        }

        /// <summary>
        /// Any X change, including a touch with the same value, refreshes the sub-carrier so that Y
        /// readouts follow the marker.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXDataTouchedOrChanged(sender, args);
            int index = ((IParameterArray)MarkerXDataArray).FindIndex(sender);
            updateSubCarrierArrayFromXArray(index);
        }

        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, args);
            int index = ((IParameterArray)MarkerXIndexDataArray).FindIndex(sender);
            updateSubCarrierArrayFromXArray(index);
        }

        /// <summary>
        /// Handler for settings that affect the sub-carrier mapping; it refreshes only the selected
        /// marker (1-based SelectedMarker, hence the - 1).
        /// </summary>
        public void SubCarrierArrayRelated_ValueChanged(object sender, EventArgs e)
        {
            int markerIndex = ((IParameter<int>)SelectedMarker).Value - 1;
            updateSubCarrierArrayFromXArray(markerIndex);
        }

        /// <summary>
        /// Converts the marker's absolute X into its result index with the same formulas as
        /// TraceIndexFromAbsX, rounding where X is a frequency or time. When coupling is on, it
        /// does the same for every other marker from its own absolute X.
        /// </summary>
        private void updateSubCarrierArrayFromXArray(int index)
        {
            int trace = GetMarkerTrace(index);

            MarkerTrace tr = (MarkerTrace)trace;

            double xd = GetMarkerAbsX(index);
            // In IEEE arithmetic under the default rounding, -0.0 + 0.0 gives +0.0.
            if (xd == 0.0)
            {
                // To avoid -0.0
                xd += 0.0;
            }
            double centerFreq = GetCenterFrequency();
            switch (tr)
            {
            case MarkerTrace.Polar:
            case MarkerTrace.AmpVsCarr:
            case MarkerTrace.PhaseVsCarr:
            case MarkerTrace.GDVsCarr:
                // Carrier-index traces truncate X to an int.
                SetSubCarrier(index, (int)xd);
                break;
            case MarkerTrace.MERVsCarr:
                {
                    if (IsXScaleType(XScaleType.Freq))
                    {
                        // Frequency scale is rounded to a carrier offset first: center + 10000
                        // gives 5, then index 1895.
                        xd = (int)Math.Round((xd - centerFreq) / CarrierSpacing_2k, 0);
                    }
                    SetSubCarrier(index, (int)xd + 1890);
                    break;
                }
            case MarkerTrace.Spectrum:
                // center - 3691.40625 gives 2708 - 2 = 2706.
                SetSubCarrier(index, 2708 - (int)Math.Round((centerFreq - xd) / CarrierSpacing, 0));
                break;
            case MarkerTrace.AmpVsTime:
                SetSubCarrier(index, 1890 + (int)Math.Round(xd / xDeltaStep, 0));
                break;
            default:
                break;
            }

            // With coupling on, every other marker is re-indexed too, each from its own absolute X
            // and trace.
            if ((object)MarkerCoupling != null && ((IParameter<bool>)MarkerCoupling).Value)
            {
                for (int i = 0; i < _numOfMarkers; ++i)
                {
                    if (i != index)
                    {
                        trace = GetMarkerTrace(i);
                        tr = (MarkerTrace)trace;
                        xd = GetMarkerAbsX(i);
                        switch (tr)
                        {
                        case MarkerTrace.Polar:
                        case MarkerTrace.AmpVsCarr:
                        case MarkerTrace.PhaseVsCarr:
                        case MarkerTrace.GDVsCarr:
                            SetSubCarrier(i, (int)xd);
                            break;
                        case MarkerTrace.MERVsCarr:
                            {
                                if (IsXScaleType(XScaleType.Freq))
                                {
                                    xd = (int)Math.Round((xd - centerFreq) / CarrierSpacing_2k, 0);
                                }
                                SetSubCarrier(i, (int)xd + 1890);
                                break;
                            }
                        case MarkerTrace.Spectrum:
                            SetSubCarrier(i, 2708 - (int)Math.Round((centerFreq - xd) / CarrierSpacing, 0));
                            break;
                        case MarkerTrace.AmpVsTime:
                            SetSubCarrier(i, 1890 + (int)Math.Round(xd / xDeltaStep, 0));
                            break;
                        default:
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The default X for the selected marker: the center frequency for the spectrum and for MER
        /// in frequency scale, 0 otherwise.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            int m = ((IParameter<int>)SelectedMarker).Value;
            MarkerTrace tr = GetTraceValue(m - 1);
            double position = 0.0;
            switch (tr)
            {
            case MarkerTrace.MERVsCarr:
                if (IsXScaleType(XScaleType.Carrier))
                {
                    position = 0.0;
                }
                else
                {
                    position = GetCenterFrequency();
                }
                break;
            case MarkerTrace.Spectrum:
                position = GetCenterFrequency();
                break;
            default:
                break;
            }
            return position;
        }

        /// <summary>
        /// Writes X with the ValueChanged handler detached, so the write alone does not run the
        /// sub-carrier refresh; the handler is then attached again.
        /// </summary>
        public void SetXArrayValue(int index, double val)
        {
            ((IDataObject)MarkerXDataArray[index]).ValueChanged -= MarkerXDataTouchedOrChanged;
            ((IParameter<double>)MarkerXDataArray[index]).Value = val;
            ((IDataObject)MarkerXDataArray[index]).ValueChanged += MarkerXDataTouchedOrChanged;
        }

        /// <summary>
        /// Raw marker X in the current trace's unit, as opposed to the base's absolute X read by
        /// GetMarkerAbsX.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return ((IParameter<double>)MarkerXDataArray[index]).Value;
        }
    }
}
