using System;
using System.Diagnostics;
using Ccl = Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Instrument.Shared;
using BriroDor.InstConfInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Hooks;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Marker numbers passed to the public peak-search methods are 1-based, while every other index
    /// parameter in this class is a 0-based marker index; GetMarkerReference results are 1-based,
    /// so they are reduced by one before use.
    /// </summary>
    public class WlanEVMMarkerDataHandler : MarkerDataHandlerBase
    {
        /// <summary>
        /// Count of markers that DoRadioStdChanged and DisableMarkerTrace walk through, so
        /// MarkerTraceDataArray needs at least this many entries.
        /// </summary>
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// For a Normal marker this holds the absolute X itself, which is a centered subcarrier
        /// number; for a DeltaToMarker marker it holds the offset from the reference marker's
        /// entry.
        /// </summary>
        protected IDoubleParameterArray m_markerXSubCarrierArray;
        /// <summary>
        /// Holds the absolute X for a Normal marker and the offset from the reference marker for a
        /// delta marker, because ConvMarkerXSymbol leaves values unchanged.
        /// </summary>
        protected IDoubleParameterArray m_markerXSymbolArray;
        /// <summary>
        /// Pre-FFT marker times in seconds, rounded to whole picoseconds by timeAccurate; a delta
        /// marker stores its offset from the reference marker's time.
        /// </summary>
        private ITimeParameterArray m_markerXTimeArray;
        /// <summary>
        /// Seconds per pre-FFT trace point. DoRadioStdChanged overwrites it from the radio
        /// standard, so the initial value only covers the time before the first standard is
        /// applied.
        /// </summary>
        protected double m_SampleTimeDelta = 50e-9; //50nS
        /// <summary>
        /// Number of leading pre-FFT points added when converting a time to a trace index;
        /// DoRadioStdChanged sets it to the standard's bypass count minus one.
        /// </summary>
        protected int m_EndBypassPoints = 4;
        /// <summary>
        /// Reloaded from m_totalCarrier before each use, so it only caches the most recent read.
        /// </summary>
        protected int m_numOfSubCarriers;
        protected IEnumParameter m_radioStd;
        private IIntParameter m_MeasInterval;
        /// <summary>
        /// Shift between a symbol-like trace index and absolute X: absolute X = trace index +
        /// m_MeasOffset.Value.
        /// </summary>
        protected IIntParameter m_MeasOffset;
        /// <summary>
        /// Total subcarrier count; half of it, with integer division, is the offset between a
        /// zero-based subcarrier trace index and a centered subcarrier number.
        /// </summary>
        protected IIntParameter m_totalCarrier;
        protected IFrequencyParameter m_freqSeg1;
        protected IFrequencyParameter m_freqSeg2;
        protected IFrequencyParameter m_fftSemSpanForTwo80M;
        /// <summary>
        /// Changes to this mode run the same handler as m_radioStd, so they also reset marker
        /// traces and enabled trace types.
        /// </summary>
        private IEnumParameter m_Ofdm11acStdMode;

        /// <summary>
        /// Delegates are kept in fields so that RefreshOnMarkerChanged can detach and reattach the
        /// same instance that InitializeEvents subscribed.
        /// </summary>
        private EventHandler m_raidoStdChanged;
        protected EventHandler m_eventHanderSubcarrierChanged;
        protected EventHandler m_eventHanderSymbolChanged;
        private EventHandler m_eventHanderTimeChanged;

        /// <summary>
        /// Length of the pre-FFT trace when it was last read. Callers refresh it before
        /// TraceIndexFromAbsX or MarkerAbsXFromTraceIndex handles PreFreqErr, because both shift
        /// the index by this length.
        /// </summary>
        private int m_PFETraceLength;
        public WlanEVMMarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic)
        {
        }

        /// <summary>
        /// Fetches the parameters that the rest of the class uses. InitializeEvents subscribes to
        /// several of them, so they must be fetched before that subscription.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            m_markerXSubCarrierArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXSubCarrier);
            m_markerXSymbolArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXSymbol);
            m_markerXTimeArray = _dataDictionary.SafeGet<ITimeParameterArray>(NameStrings.MarkerXPFETime);
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");

            m_MeasInterval = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasInterval);
            m_MeasOffset = _dataDictionary.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_totalCarrier = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
            m_freqSeg1 = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment1");
            m_freqSeg2 = _dataDictionary.SafeGet<IFrequencyParameter>("CarrierFreqSegment2");
            m_fftSemSpanForTwo80M = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.FftSemSpanForTwo80M);
            m_Ofdm11acStdMode = _dataDictionary.SafeGet<IEnumParameter>("ofdm11acStdMode");
        }

        /// <summary>
        /// Subscribes to radio standard changes and to each marker's per-domain X entries and trace
        /// type, then applies the current standard once.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            m_eventHanderSubcarrierChanged = MarkerXSubCarrierChanged;
            m_eventHanderSymbolChanged = MarkerXSymbolChanged;
            m_eventHanderTimeChanged = MarkerXTimeChanged;

            m_raidoStdChanged = RadioStdChanged;
            // The radio standard and the 11ac standard mode share one handler, and either change
            // goes through DoRadioStdChanged.
            m_radioStd.ValueChanged += m_raidoStdChanged;
            m_Ofdm11acStdMode.ValueChanged += m_raidoStdChanged;
            // Loops over _numOfMarkers, while the radio-standard code loops over MARKER_NUM.
            for (int i = 0; i < _numOfMarkers; i++)
            {
                m_markerXSubCarrierArray[i].ValueChanged += m_eventHanderSubcarrierChanged;
                m_markerXSymbolArray[i].ValueChanged += m_eventHanderSymbolChanged;
                m_markerXTimeArray[i].ValueChanged += m_eventHanderTimeChanged;
                // A trace type change moves the marker to the position stored in the X array for
                // the new type's domain.
                MarkerTraceDataArray[i].ValueChanged += TraceTypeChanged;
            }

            // ValueChanged fires only on later changes, so this direct call sets the bypass
            // points, the sample time, the marker traces and the enabled trace types from the
            // current standard.
            RadioStdChanged(this, null);
        }
        
        /// <summary>
        /// Chooses which per-domain array supplies the absolute X after a trace type change, using
        /// the same grouping as the index conversions: PreFreqErr uses time, the four subcarrier
        /// types use subcarrier, and everything else uses symbol.
        /// </summary>
        private void TraceTypeChanged(object sender, EventArgs e)
        {
            // The sender is the trace parameter that changed, so its position in
            // MarkerTraceDataArray identifies the marker.
            int markerIndex = MarkerTraceDataArray.FindIndex(sender);
            IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
            switch ((MarkerTrace)traceType.Value)
            {
                case MarkerTrace.PreFreqErr:
                    updateAbsXPosFromTime(markerIndex);
                    break;
                case MarkerTrace.EvmVsCarrier:
                case MarkerTrace.IQGain:
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    updateAbsXPosFromSubCarrier(markerIndex);
                    break;
                default:
                    updateAbsXPosFromSymbol(markerIndex);
                    break;
            }
        }

        /// <summary>
        /// Symbol domain values equal absolute X, so this conversion returns its input.
        /// </summary>
        protected double ConvMarkerXSymbol(double markerPos)
        {
            return markerPos;
        }

        /// <summary>
        /// Turns a centered subcarrier number into a zero-based trace index. With 64 subcarriers,
        /// absolute -10 becomes -10 + 32 = 22; the integer division means 57 subcarriers add 28. It
        /// also refreshes m_numOfSubCarriers.
        /// </summary>
        protected virtual double ConvMarkerXSubCarrier(double markerPos)
        {
            m_numOfSubCarriers = m_totalCarrier.Value;
            int carrierOriginIndex = m_numOfSubCarriers;
            markerPos += carrierOriginIndex / 2;

            return markerPos;
        }

        /// <summary>
        /// Trace index of the marker on a subcarrier trace, derived from its current absolute X.
        /// </summary>
        public double GetMarkerXSubCarrier(int index)
        {
            var abs = GetMarkerAbsXPosition(index);
            return ConvMarkerXSubCarrier(abs);
        }

        public double GetMarkerXSymbol(int index)
        {
            var abs = GetMarkerAbsXPosition(index);
            return ConvMarkerXSymbol(abs);
        }

        /// <summary>
        /// Converts the marker's time to a pre-FFT point number. With abs 1e-6 s, a sample time of
        /// 50e-9 s and 4 bypass points the result is 20 + 4 + 1 = 25. Unlike TraceIndexFromAbsX,
        /// this formula does not add m_PFETraceLength.
        /// </summary>
        public double GetMarkerXinTime(int index)
        {
            var abs = GetMarkerAbsXPosition(index);

            double time = timeAccurate(abs) / m_SampleTimeDelta;

            double t = time + m_EndBypassPoints + 1;
            return t;
        }

        /// <summary>
        /// A Normal marker reports its absolute X. A delta marker reports the difference from its
        /// reference, or NaN when the two markers are on different trace types, because positions
        /// on different axes cannot be subtracted.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if(GetMarkerType(index) ==  MarkerType.Normal)
            {
                return GetMarkerAbsXPosition(index);
            }
            // GetMarkerReference is 1-based.
            int refIndex = GetMarkerReference(index) - 1;
            var index1 = MarkerTraceDataArray[index];
            var index2 = MarkerTraceDataArray[refIndex];
            MarkerTrace traceType = (MarkerTrace)index1.Value;
            MarkerTrace refTraceType = (MarkerTrace)index2.Value;
            if(CheckXDiffMarkerValid(traceType,refTraceType))
            {
                return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Reports the trace index for a Normal marker. For a delta marker it reports the
        /// difference of the two trace indices, each converted with its own marker's trace type and
        /// with no check that the types match.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            MarkerTrace meastype = (MarkerTrace)GetMarkerTrace(index);

            if(GetMarkerType(index) ==  MarkerType.Normal)
            {
                return TraceIndexFromAbsX(meastype, GetMarkerAbsXPosition(index));
            }

            int refIndex = GetMarkerReference(index) - 1;
            MarkerTrace meastype2 = (MarkerTrace)GetMarkerTrace(refIndex);

            return TraceIndexFromAbsX(meastype, GetMarkerAbsXPosition(index)) - TraceIndexFromAbsX(meastype2, GetMarkerAbsXPosition(refIndex));
        }

        /// <summary>
        /// Maps an X index to an absolute X. Symbol-like traces add m_MeasOffset, subcarrier traces
        /// subtract half the subcarrier count (index 22 with 64 subcarriers gives -10), and
        /// PreFreqErr scales by the sample time.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
            MarkerTrace trace = (MarkerTrace)traceType.Value;
            double absXposition;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.EVMVsChip:
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.EvmVsSymbol:
                    absXposition = xIndex + m_MeasOffset.Value;
                    break;
                case MarkerTrace.EvmVsCarrier:
                case MarkerTrace.IQGain:
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    m_numOfSubCarriers = m_totalCarrier.Value;
                    absXposition = xIndex - m_numOfSubCarriers / 2;
                    break;
                case MarkerTrace.PreFreqErr:
                    // For PreFreqErr this applies neither the bypass points nor m_PFETraceLength,
                    // unlike MarkerAbsXFromTraceIndex; the result is rounded to the picosecond.
                    absXposition = timeAccurate(xIndex * m_SampleTimeDelta);
                    break;
                default:
                    absXposition = xIndex + m_MeasOffset.Value;
                    break;
            }
            return absXposition;
        }

        /// <summary>
        /// Converts a position found by PeakSearch back to absolute X. It reverses
        /// TraceIndexFromAbsX for the subcarrier and PreFreqErr groups, and it adds m_MeasOffset
        /// back for symbol-like traces, whose search position GetPeakIndex has already reduced by
        /// that offset.
        /// </summary>
        protected virtual double MarkerAbsXFromTraceIndex(int markerIndex, double xIndex)
        {
            IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
            MarkerTrace trace = (MarkerTrace)traceType.Value;
            double absXposition;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.EVMVsChip:
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.EvmVsSymbol:
                    absXposition = xIndex + m_MeasOffset.Value;
                    break;
                case MarkerTrace.EvmVsCarrier:
                case MarkerTrace.IQGain:
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    m_numOfSubCarriers = m_totalCarrier.Value;
                    absXposition = xIndex - m_numOfSubCarriers / 2;
                    break;
                case MarkerTrace.PreFreqErr:
                    // Example: index 124 with 4 bypass points and a 100-point trace gives point
                    // 20, which at 50e-9 s per point is 1e-6 s. m_PFETraceLength must be current
                    // before this line runs.
                    double index = xIndex - m_EndBypassPoints - m_PFETraceLength;
                    absXposition = timeAccurate(index * m_SampleTimeDelta);
                    break;
                default:
                    absXposition = xIndex + m_MeasOffset.Value;
                    break;
            }
            return absXposition;
        }

        /// <summary>
        /// Maps absolute X to a trace index for the given trace type.
        /// </summary>
        protected virtual double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {
            double xIndex;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.EVMVsChip:
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:

                case MarkerTrace.EvmVsSymbol:
                    // Symbol-like traces return absX with m_MeasOffset still included, so
                    // GetMarkerAbsYPosList and GetPeakIndex subtract the offset themselves.
                    xIndex = absX;
                    break;
                case MarkerTrace.EvmVsCarrier:
                case MarkerTrace.IQGain:
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    m_numOfSubCarriers = m_totalCarrier.Value;
                    // Shifts the centered subcarrier number to a zero-based index: with 64
                    // subcarriers, absX -10 becomes 22.
                    int carriorOriginIndex = (int)(m_numOfSubCarriers / 2);
                    xIndex = absX + carriorOriginIndex;
                    break;
                case MarkerTrace.PreFreqErr:
                    // Example: 1e-6 s at 50e-9 s per point gives 20. Adding 4 bypass points and a
                    // 100-point m_PFETraceLength gives 124, which MarkerAbsXFromTraceIndex maps
                    // back to 1e-6 s.
                    double index = absX / m_SampleTimeDelta;
                    xIndex = index + m_EndBypassPoints + m_PFETraceLength;
                    break;
                default:
                    xIndex = absX;
                    break;
            }
            return xIndex;
        }

        /// <summary>
        /// Step size for moving the selected marker: one unit for every trace type except
        /// PreFreqErr, which steps one sample time. SelectedMarker is 1-based. A trace type that no
        /// case names keeps the initial step of 1.
        /// </summary>
        public virtual double GetMarkerXStep()
        {
            double markerStepSize = 1.0f;

            var idx = MarkerTraceDataArray[SelectedMarker.Value - 1];
            MarkerTrace traceType = (MarkerTrace)idx.Value;

            switch (traceType)
            {
                case MarkerTrace.Polar:               //constellation result
                case MarkerTrace.EVMVsChip:           //EVM VS Chip
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.EvmVsSymbol:
                case MarkerTrace.EvmVsCarrier:        //EVM VS SubCarrier
                    markerStepSize = 1.0f;
                    break;
                case MarkerTrace.PreFreqErr:          //PRE-FFT Phase Error Trace
                    markerStepSize = m_SampleTimeDelta;
                    break;
                case MarkerTrace.IQGain:              //IQ Gain Imbalance
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    markerStepSize = 1.0f;
                    break;
                default:
                    break;
            }

            return markerStepSize;
        }

        /// <summary>
        /// Step size for the rotary knob, using the same values as GetMarkerXStep.
        /// </summary>
        public virtual double GetMarkerXRpgStep()
        {
            double markerStepSize = 1.0f;

            var idx = MarkerTraceDataArray[SelectedMarker.Value - 1];
            MarkerTrace traceType = (MarkerTrace)idx.Value;

            switch (traceType)
            {
                case MarkerTrace.Polar:               //constellation result
                case MarkerTrace.EVMVsChip:           //EVM VS Chip
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.EvmVsSymbol:
                case MarkerTrace.EvmVsCarrier:        //EVM VS SubCarrier
                    markerStepSize = 1.0f;
                    break;
                case MarkerTrace.PreFreqErr:          //PRE-FFT Phase Error Trace
                    markerStepSize = m_SampleTimeDelta;
                    break;
                case MarkerTrace.IQGain:              //IQ Gain Imbalance
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    markerStepSize = 1.0f;
                    break;
                default:
                    break;
            }

            return markerStepSize;
        }

        public virtual Ccl.ListValue GetMarkerAbsYPosList(int index)
        {
            var idx = MarkerTraceDataArray[index];
            MarkerTrace traceType = (MarkerTrace)idx.Value;
            int xindex;

            SAListParameter<float> iqPolarVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.IQPolarV);
            SAListParameter<float> magErrorVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.MagErrorV);
            SAListParameter<float> phaseErrorVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.PhaseErrorV);
            SAListParameter<float> evmChipVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.EvmChipV);
            SAListParameter<float> evmSymbolVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.SmoothedEvmSymbolV);
            SAListParameter<float> evmCarrierVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);

            SAListParameter<float> preFreqErrParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
            SAListParameter<float> iqGain = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqGainImbV);
            SAListParameter<float> iqQuar = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqQuarErrorV);
            SAListParameter<float> iqTS = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqTimeSkewV);
            SAListParameter<float> ofdm11axPowerVsSubCariorV = _dataDictionary.SafeGet<SAListParameter<float>>("Ofdm11axPowerVsSubCarrierV");
            // Refreshed before use, because the pre-FFT index conversion below depends on the
            // current trace length.
            m_PFETraceLength = preFreqErrParam.Value.Length;
            // The absolute X is rounded to the nearest trace point, so a marker between points
            // reads the closer one.
            xindex = (int)Math.Round(TraceIndexFromAbsX(traceType, GetMarkerAbsXPosition(index)));
            switch (traceType)
            {
                // Symbol-like traces are stored from index 0, while their absolute X includes
                // m_MeasOffset. An offset of 3 and an abs X of 10 read element 7.
                case MarkerTrace.EVMVsChip: {
                    xindex = xindex - (int)m_MeasOffset.Value;
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(evmChipVParam.Value, xindex, false));
                }
                case MarkerTrace.MagError: {
                    xindex = xindex - (int)m_MeasOffset.Value;
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(magErrorVParam.Value, xindex, false));
                }
                case MarkerTrace.PhaseError: {
                    xindex = xindex - (int)m_MeasOffset.Value;
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(phaseErrorVParam.Value, xindex, false));
                }
                case MarkerTrace.Polar: {
                    xindex = xindex - (int)m_MeasOffset.Value;
                    double[] result;
                    //IQMeaVector
                    if((iqPolarVParam.Value.Length / 2 > xindex) && (xindex >= 0) ) {
                        result = new double[2];
                        double real = iqPolarVParam.Value[xindex * 2];
                        result[0] = real;
                        double imag = iqPolarVParam.Value[xindex * 2 + 1];
                        result[1] = imag;
                    } else {
                        result = new double[2];
                        result[0] = double.NaN;
                        result[1] = double.NaN;
                    }
                    return new Ccl.ListValue(result);
                }
                case MarkerTrace.EvmVsSymbol: {
                    xindex = xindex - (int)m_MeasOffset.Value;
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(evmSymbolVParam.Value, xindex, false));
                }
                // Subcarrier traces need no offset here because TraceIndexFromAbsX has already
                // shifted them to a zero-based index.
                case MarkerTrace.EvmVsCarrier: {
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(evmCarrierVParam.Value, xindex, false));
                }
                case MarkerTrace.UnusedToneError: {
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(ofdm11axPowerVsSubCariorV.Value, xindex, false));
                }
                // The index already includes the bypass points and m_PFETraceLength, both added by
                // TraceIndexFromAbsX.
                case MarkerTrace.PreFreqErr: {
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(preFreqErrParam.Value, xindex, false));
                }
                case MarkerTrace.IQGain: {
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(iqGain.Value, xindex, false));
                }
                case MarkerTrace.IQQuad: {
                    return new Ccl.ListValue(CheckTraceLengthAndGetData(iqQuar.Value, xindex, false));
                }
                // Trace types with no case here give a NaN pair instead of a value.
                default: {
                    double[] result = new double[2];
                    result[0] = double.NaN;
                    result[1] = double.NaN;
                    return new Ccl.ListValue(result);
                }
            }
        }

        /// <summary>
        /// Reads one point with bounds checking; negative or too-large indices give NaN entries.
        /// With dBValue set, a second entry is added: entry 0 becomes the percentage 10^(v/20)*100
        /// and entry 1 keeps the dB value, so -40 dB gives 1 and -40. Every call in this class
        /// passes false.
        /// </summary>
        protected double[] CheckTraceLengthAndGetData(SAListValue<float> trace, int index, bool dBValue)
        {
            double[] result;
            if(dBValue) {
                result = new double[2];
            } else {
                result = new double[1];
            }
            if(index < trace.Length && index >= 0) {
                float temp = trace[index];
                double value = temp;
                if(dBValue) {
                    result[0] = Math.Pow(10, (value / 20)) * 100;
                    result[1] = value;
                } else {
                    result[0] = value;
                }
            } else {
                if(dBValue) {
                    result[0] = double.NaN;
                    result[1] = double.NaN;
                } else {
                    result[0] = double.NaN;
                }
            }
            return result;
        }

        /// <summary>
        /// Subtracts the reference marker's Y list from this marker's Y list element by element.
        /// The subtraction runs only when both markers share a trace type, so both lists have the
        /// same length.
        /// </summary>
        public Ccl.ListValue GetMarkerDeltaYPosList(int index)
        {
            int refIndex = GetMarkerReference(index) - 1;
            var index1 = MarkerTraceDataArray[index];
            var index2 = MarkerTraceDataArray[refIndex];
            MarkerTrace traceType = (MarkerTrace)index1.Value;
            MarkerTrace refTraceType = (MarkerTrace)index2.Value;
            if(CheckYDiffMarkerValid(traceType, refTraceType))
            {
                var val1 = GetMarkerAbsYPosList(index);
                var val2 = GetMarkerAbsYPosList(refIndex);
                double[] result = new double[val1.Length];
                for(int i = 0; i < result.Length; i++)
                {
                    result[i] = (double)val1[i] - (double)val2[i];
                }
                return new Ccl.ListValue(result);
            }
            else
            {
                // Markers on different trace types give a NaN pair.
                double[] result = new double[2];
                result[0] = double.NaN;
                result[1] = double.NaN;
                return new Ccl.ListValue(result);
            }
        }

        /// <summary>
        /// Chooses between absolute and delta Y by marker type; any type other than Normal or
        /// DeltaToMarker gives a NaN pair.
        /// </summary>
        public Ccl.ListValue GetMarkerYList(int index)
        {
            var markType = GetMarkerType(index);
            if(markType.Equals(MarkerType.Normal))
                return GetMarkerAbsYPosList(index);
            markType = GetMarkerType(index);
            if(markType.Equals(MarkerType.DeltaToMarker))
                return GetMarkerDeltaYPosList(index);
            double[] result = new double[2];
            result[0] = double.NaN;
            result[1] = double.NaN;
            return new Ccl.ListValue(result);
        }

        /// <summary>
        /// SCPI queries receive the same list as the display path.
        /// </summary>
        public override Ccl.ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// X differences are only meaningful on a shared axis, so a delta is allowed only when both
        /// markers use the same trace type.
        /// </summary>
        protected bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool flag = false;
            if(traceType == refTraceType)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Same rule for Y differences: both markers must use the same trace type.
        /// </summary>
        private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool flag = false;
            if (traceType == refTraceType)
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// AllMax and AllMin search the whole trace and ignore the start position. The Next modes
        /// look for the highest value strictly below the value at the marker, either over the whole
        /// trace, to its right or to its left.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax,
            AllMin,
            NextAll,
            NextRight,
            NextLeft
        };

        /// <summary>
        /// markNum is 1-based. The marker is switched on before the search so that the new position
        /// applies to a visible marker.
        /// </summary>
        public void PeakSearchMax(int markNum)
        {
            if(GetMarkerState(markNum-1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;                                   //Marker State
            }
            int index = 0;
            PeakSearch(markNum, index, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// Moves the marker to the next lower peak anywhere on the trace, starting from its current
        /// position.
        /// </summary>
        public void PeakSearchNext(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;                                   //Marker State                
            }
            double currentX = GetMarkerAbsXPosition(markNum-1);

            // A marker with no valid position has no start point, so the search is skipped.
            if(double.IsNaN(currentX))
            {
                return;
            }
            MarkerTrace trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            // The pre-FFT length must be current before TraceIndexFromAbsX handles a PreFreqErr
            // marker.
            m_PFETraceLength = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV).Value.Length;
            double currentIndex = TraceIndexFromAbsX(trace, currentX);

            // Rounds the fractional index to the nearest point and uses it as the reference value
            // for the search.
            PeakSearch(markNum, GetMarkerPosIndex(currentIndex), MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// Same as PeakSearchNext, but it only searches points to the right of the marker.
        /// </summary>
        public void PeakSearchNextRight(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;                                   //Marker State                
            }
            double currentX = GetMarkerAbsXPosition(markNum - 1);

            if (double.IsNaN(currentX))
            {
                return;
            }
            MarkerTrace trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            m_PFETraceLength = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV).Value.Length;
            double currentIndex = TraceIndexFromAbsX(trace, currentX);

            PeakSearch(markNum, GetMarkerPosIndex(currentIndex), MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// Same as PeakSearchNext, but it only searches points to the left of the marker.
        /// </summary>
        public void PeakSearchNextLeft(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;                                   //Marker State                
            }
            double currentX = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(currentX))
            {
                return;
            }
            MarkerTrace trace = (MarkerTrace)GetMarkerTrace(markNum - 1);
            m_PFETraceLength = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV).Value.Length;
            double currentIndex = TraceIndexFromAbsX(trace, currentX);

            PeakSearch(markNum, GetMarkerPosIndex(currentIndex), MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// Moves the marker to the lowest point of its trace; the start position 0 is not used by
        /// AllMin.
        /// </summary>
        public void PeakSearchMin(int markNum)
        {
            if (GetMarkerState(markNum - 1) == false)
            {
                MarkerStateDataArray[markNum - 1].Value = true;                                   //Marker State                
            }
            PeakSearch(markNum, 0, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Puts this marker on the trace minimum and its reference marker on the trace maximum,
        /// then turns this marker into a delta marker so that it reports the peak-to-peak
        /// difference.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            PeakSearchMin(markNum);
            int refMarker = GetMarkerReference(markNum - 1);
            // The reference marker is moved to this marker's trace type before its maximum search,
            // so both searches run on the same trace and the later delta is valid.
            MarkerTraceDataArray[refMarker-1].Value = (MarkerTrace)GetMarkerTrace(markNum - 1);
            PeakSearchMax(refMarker);
            // The marker type changes last, after both positions have been set.
            MarkerTypeDataArray[markNum - 1].Value = MarkerType.DeltaToMarker;                //Marker Type
        }

        /// <summary>
        /// Chooses the result trace for the marker's trace type, finds the peak from markPos in the
        /// given mode, and stores the found position as absolute X through
        /// MarkerAbsXFromTraceIndex. Trace types with no case search the Polar data.
        /// </summary>
        protected virtual void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            // Only the value 1, the Polar trace, changes the search below.
            int index = GetResultTraceIndex(markrNum - 1);
            IEnumParameter traceType = MarkerTraceDataArray[markrNum - 1];
            MarkerTrace trace = (MarkerTrace)traceType.Value;
            SAListParameter<float> iqPolarVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.IQPolarV);
            SAListParameter<float> evmChipVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.EvmChipV);
            SAListParameter<float> magErrorVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.MagErrorV);
            SAListParameter<float> phaseErrorVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.PhaseErrorV);
            SAListParameter<float> evmSymbolVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.SmoothedEvmSymbolV);
            SAListParameter<float> evmCarrierVParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.EvmCarrierV);
            SAListParameter<float> preFreqErrParam = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
            // m_PFETraceLength must be current before any trace-index conversion for the pre-FFT
            // trace. It is refreshed here, in GetMarkerAbsYPosList and in the next-peak searches.
            m_PFETraceLength = preFreqErrParam.Value.Length;
            SAListParameter<float> iqGain = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqGainImbV);
            SAListParameter<float> iqQuar = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqQuarErrorV);
            SAListParameter<float> iqTS = _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDMIqTimeSkewV);
            SAListParameter<float> ofdm11axPowerVsSubCariorV = _dataDictionary.SafeGet<SAListParameter<float>>("Ofdm11axPowerVsSubCarrierV");
            SAListValue<float> trace1;
            switch (trace)
            {
                case MarkerTrace.Polar:
                    trace1 = iqPolarVParam.Value;
                    break;
                case MarkerTrace.EVMVsChip:
                {
                    trace1 = evmChipVParam.Value;
                    break;
                }
                case MarkerTrace.MagError:
                {
                    trace1 = magErrorVParam.Value;
                    break;
                }
                case MarkerTrace.PhaseError:
                {
                    trace1 = phaseErrorVParam.Value;
                    break;
                }
                case MarkerTrace.EvmVsSymbol:
                {
                    trace1 = evmSymbolVParam.Value;                                      
                    break;
                }
                case MarkerTrace.EvmVsCarrier:
                {
                    trace1 = evmCarrierVParam.Value;
                    break;
                }
                case MarkerTrace.UnusedToneError:
                {
                    trace1 = ofdm11axPowerVsSubCariorV.Value;
                    break;
                }
                case MarkerTrace.PreFreqErr:
                {
                    trace1 = preFreqErrParam.Value;
                    break;
                }
                case MarkerTrace.IQGain:
                {
                    trace1 = iqGain.Value;
                    break;
                }
                case MarkerTrace.IQQuad:
                {
                    trace1 = iqQuar.Value;
                    break;
                }
                default:
                {
                    trace1 = iqPolarVParam.Value;
                    break;
                }
            }

            // The search works on the squared magnitude I*I + Q*Q, because Polar values are
            // interleaved I/Q pairs. One point per pair means the found position is a pair index,
            // matching the Polar indexing in GetMarkerAbsYPosList.
            if(index == 1)
            {
                float[] memData = new float[trace1.Length / 2];
                for(int i = 0; i < memData.Length; i++) {
                    // Example: the pair (3, 4) gives 25.
                    memData[i] = (float)trace1[i * 2] * (float)trace1[i * 2] + (float)trace1[i * 2 + 1] * (float)trace1[i * 2 + 1];
                }
                Ccl.ListValue memBuffer = new Ccl.ListValue(memData);
                float position = GetPeakIndex(trace, markPos, searchMode, memBuffer);
                double newPos = position;
                // The found position is a trace index, so it is converted back to absolute X
                // before being written.
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromTraceIndex(markrNum - 1, newPos);
            }
            else
            {
                float position = GetPeakIndex(trace, markPos, searchMode, trace1);
                double newPos = position;
                MarkerXDataArray[markrNum - 1].Value = MarkerAbsXFromTraceIndex(markrNum - 1, newPos);
            }

        }

        /// <summary>
        /// Maps each trace type to a fixed number; unlisted types give 0.
        /// </summary>
        protected virtual int GetResultTraceIndex(int index)
        {
            int resultTraceIndex = 0;
            int type = GetMarkerTrace(index);
            switch ((MarkerTrace)type)
            {
                case MarkerTrace.Polar:
                    resultTraceIndex = 1;
                    break;
                case MarkerTrace.EvmVsSymbol:
                    resultTraceIndex = 5;
                    break;
                case MarkerTrace.EvmVsCarrier:
                    resultTraceIndex = 6;
                    break;
                case MarkerTrace.EVMVsChip:
                    resultTraceIndex = 2;
                    break;
                case MarkerTrace.MagError:
                    resultTraceIndex = 3;
                    break;
                case MarkerTrace.PhaseError:
                    resultTraceIndex = 4;
                    break;
                case MarkerTrace.PreFreqErr:
                    resultTraceIndex = 7;
                    break;
                case MarkerTrace.IQGain:
                    resultTraceIndex = 8;
                    break;
                case MarkerTrace.IQQuad:
                    resultTraceIndex = 9;
                    break;
                case MarkerTrace.UnusedToneError:
                    resultTraceIndex = 10;
                    break;
                default:
                    break;
            }
            return resultTraceIndex;
        }

        /// <summary>
        /// Returns the index of the found point, in the trace's own zero-based indexing. An empty
        /// or null trace gives 0, and a start beyond the end gives trace.Length, which
        /// MarkerAbsXFromTraceIndex then maps to a position one past the last point.
        /// </summary>
        protected virtual int GetPeakIndex(MarkerTrace markerTrace, int index, MarkerNextPeakSearchMode mode, Ccl.ListValue trace)
        {
            if (trace == null || trace.Length == 0)
            {
                return 0;
            }
            switch (markerTrace)
            {
                case MarkerTrace.EvmVsCarrier:
                case MarkerTrace.PreFreqErr:
                case MarkerTrace.IQGain:
                case MarkerTrace.IQQuad:
                case MarkerTrace.UnusedToneError:
                    break;
                default:
                    // Symbol-like start positions include m_MeasOffset (see TraceIndexFromAbsX),
                    // so the offset is removed here and negative results are clamped to 0.
                    index = index - (int)m_MeasOffset.Value;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    break;

            }
            if(index >= trace.Length)
            {
                return trace.Length;
            }

            int beginPos = 0, endPos = 0;
            double maxVal = 0, minVal = 0;
            bool serachMin = false;

            // minVal is used as an exclusive upper bound for the max search. For the All modes it
            // is double.MaxValue, so the search finds the overall maximum; for the Next modes it
            // is the value at the marker.
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    beginPos = 0;
                    endPos = trace.Length;
                    minVal = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.AllMin:
                    serachMin = true;
                    beginPos = 0;
                    endPos = trace.Length;
                    minVal = double.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.NextAll:
                    beginPos = 0;
                    endPos = trace.Length;
                    // Example: trace [3, 7, 5, 9] with the marker on index 3 (value 9) finds 7 at
                    // index 1. A NextRight search from index 1 then finds 5 at index 2, because 9
                    // is not below 7.
                    float temp_all = (float)trace[index];
                    minVal = temp_all;
                    break;
                case MarkerNextPeakSearchMode.NextRight:
                    beginPos = index + 1;
                    endPos = trace.Length;
                    float temp_right = (float)trace[index];
                    minVal = temp_right;
                    break;
                case MarkerNextPeakSearchMode.NextLeft:
                    beginPos = 0;
                    // NextLeft searches indices 0 to index-1, and NextRight searches index+1 to
                    // the end.
                    endPos = index;
                    float temp_left = (float)trace[index];
                    minVal = temp_left;
                    break;
            }

            // When no point qualifies, the marker's own index is returned, so the marker stays
            // where it is.
            int peakPosition = index;

            // The min search uses a strict comparison, so the first of several equal minima wins.
            if (serachMin)
            {
                maxVal = double.MaxValue;
                for (int i = beginPos; i < endPos; i++)
                {
                    float temp1 = (float)trace[i];
                    double value = temp1;
                    if (value < maxVal)
                    {
                        peakPosition = i;
                        maxVal = value;
                    }
                }
            }
            else
            {
                maxVal = double.MinValue;
                for (int i = beginPos; i < endPos; i++)
                {
                    float temp1 = (float)trace[i];
                    double value = temp1;
                    // Values equal to the marker's value are excluded, so a plateau does not count
                    // as a next peak; the strict comparison also keeps the first of equal maxima.
                    if (value > maxVal && value < minVal)
                    {
                        peakPosition = i;
                        maxVal = value;
                    }
                }
            }
            return peakPosition;
        }

        /// <summary>
        /// Math.Round uses round-half-to-even, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        protected virtual int GetMarkerPosIndex(double currentIndex)
        {
            return (int)Math.Round(currentIndex);
        }

        /// <summary>
        /// After the base handling, the marker's per-domain X arrays are rewritten from its
        /// absolute X through RefreshOnMarkerChanged.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXDataTouchedOrChanged(sender, args);
            int markerIndex = MarkerXDataArray.FindIndex(sender);
            int type = GetMarkerTrace(markerIndex);
            MarkerTrace traceEnum = (MarkerTrace)type;
            RefreshOnMarkerChanged(markerIndex, traceEnum);
        }

        /// <summary>
        /// The index parameter shares its position in the array with the X parameter, so the marker
        /// is found by its index in MarkerXIndexDataArray.
        /// </summary>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            // The base handling runs first, and RefreshOnMarkerChanged then reads the absolute X.
            base.MarkerXIndexDataTouchedOrChanged(sender, args);
            int markerIndex = MarkerXIndexDataArray.FindIndex(sender);
            int type = GetMarkerTrace(markerIndex);
            MarkerTrace traceEnum = (MarkerTrace)type;
            RefreshOnMarkerChanged(markerIndex, traceEnum);
        }

        /// <summary>
        /// Copies a marker's absolute X into the per-domain array that matches its trace type, then
        /// derives absolute X again from that array. A delta marker also writes its reference
        /// marker's entry and stores the difference in its own entry. Markers that are off are left
        /// unchanged.
        /// </summary>
        public virtual void RefreshOnMarkerChanged(int index, MarkerTrace traceEnum)
        {
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerType.DeltaToMarker))
                {
                    switch (traceEnum)
                    {
                        // default sits with EvmVsSymbol, so every trace type not named in a later
                        // case takes the symbol path.
                        case MarkerTrace.EvmVsSymbol:
                        default:
                            int refIndex = GetMarkerReference(index) - 1;
                            var index1 = MarkerTraceDataArray[refIndex];
                            var index2 = traceEnum;
                            // When the two markers use different trace types, no difference is
                            // written.
                            if (CheckXDiffMarkerValid(index2, (MarkerTrace)index1.Value))
                            {
                                double markAbsXPosition = GetMarkerAbsXPosition(index);
                                double refAbsXPosition = GetMarkerAbsXPosition(refIndex);
                                double refMarkXPosition = ConvMarkerXSymbol(refAbsXPosition);
                                // Reference positions outside the int range cause an early return
                                // before anything is written.
                                if (refMarkXPosition > int.MaxValue || refMarkXPosition < int.MinValue)
                                {
                                    return;
                                }

                                // The handler is detached during the write, so this write does not
                                // trigger MarkerXSymbolChanged and updateAbsXPosFromSymbol.
                                m_markerXSymbolArray[refIndex].ValueChanged -= m_eventHanderSymbolChanged;                             //Move marker to its own position
                                m_markerXSymbolArray[refIndex].Value = refMarkXPosition;                           //Move marker to its own position
                                m_markerXSymbolArray[refIndex].ValueChanged += m_eventHanderSymbolChanged;                             //Move marker to its own position

                                // Example: marker at abs 30 and reference at abs 10 store 10 and
                                // 20. updateAbsXPosFromSymbol then rebuilds 20 + 10 = 30.
                                double subCarrierIndex = ConvMarkerXSymbol(markAbsXPosition) - ConvMarkerXSymbol(refAbsXPosition);

                                m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;                             //Move marker to its own position
                                m_markerXSymbolArray[index].Value = subCarrierIndex;                           //Move marker to its own position
                                m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;                             //Move marker to its own position

                                updateAbsXPosFromSymbol(index);
                            }
                            break;
                        case MarkerTrace.IQGain:
                        case MarkerTrace.IQQuad:
                        case MarkerTrace.EvmVsCarrier:
                        case MarkerTrace.UnusedToneError:
                            int refIndex1 = GetMarkerReference(index) - 1;
                            var index3 = MarkerTraceDataArray[refIndex1];
                            var index4 = traceEnum;
                            if (CheckXDiffMarkerValid(index4, (MarkerTrace)index3.Value))
                            {
                                double markXPosition1 = GetMarkerAbsXPosition(index);
                                double refMarkXPosition1 = GetMarkerAbsXPosition(refIndex1);


                                // The reference marker's subcarrier entry gets its absolute X, and
                                // this marker's entry gets the difference.
                                // updateAbsXPosFromSubCarrier then adds the two back together.
                                m_markerXSubCarrierArray[refIndex1].ValueChanged -= m_eventHanderSubcarrierChanged;                     //Move marker to its own position
                                m_markerXSubCarrierArray[refIndex1].Value = refMarkXPosition1;                   //Move marker to its own position
                                m_markerXSubCarrierArray[refIndex1].ValueChanged += m_eventHanderSubcarrierChanged;                     //Move marker to its own position

                                double markXPosition2 = markXPosition1 - refMarkXPosition1;
                                m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;                         //Move marker to its own position        
                                m_markerXSubCarrierArray[index].Value = markXPosition2;                       //Move marker to its own position
                                m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;                         //Move marker to its own position        

                                updateAbsXPosFromSubCarrier(index);
                            }
                            break;
                        case MarkerTrace.PreFreqErr:
                            int refIndex2 = GetMarkerReference(index) - 1;
                            var index5 = MarkerTraceDataArray[refIndex2];
                            var index6 = traceEnum;
                            if (CheckXDiffMarkerValid(index6, (MarkerTrace)index5.Value))
                            {
                                double markXPosition = GetMarkerAbsXPosition(index);
                                double refMarkXPosition = GetMarkerAbsXPosition(refIndex2);

                                m_markerXTimeArray[refIndex2].ValueChanged -= m_eventHanderTimeChanged;                      //Move marker to its own position
                                // Times are rounded to the picosecond before storage, so the
                                // absolute time derived again may differ from the original by up
                                // to half a picosecond.
                                m_markerXTimeArray[refIndex2].Value = timeAccurate(refMarkXPosition);                        //Move marker to its own position
                                m_markerXTimeArray[refIndex2].ValueChanged += m_eventHanderTimeChanged;                      //Move marker to its own position

                                double markXPosition2 = markXPosition - refMarkXPosition;
                                m_markerXTimeArray[index].ValueChanged -= m_eventHanderTimeChanged;                          //Move marker to its own position
                                m_markerXTimeArray[index].Value = timeAccurate(markXPosition2);                        //Move marker to its own position
                                m_markerXTimeArray[index].ValueChanged += m_eventHanderTimeChanged;                          //Move marker to its own position
                                updateAbsXPosFromTime(index);
                            }
                            break;
                    }
                }
                else    //markerType == Normal
                {
                    // For a Normal marker the per-domain entry is the absolute position itself;
                    // only the pre-FFT time is rounded.
                    switch (traceEnum)
                    {
                        case MarkerTrace.EvmVsSymbol:
                        default:
                            double markXPosition = GetMarkerAbsXPosition(index);
                            double xPosition1 = ConvMarkerXSymbol(markXPosition);

                            m_markerXSymbolArray[index].ValueChanged -= m_eventHanderSymbolChanged;                                //Move marker to its own position
                            m_markerXSymbolArray[index].Value = xPosition1;                               //Move marker to its own position
                            m_markerXSymbolArray[index].ValueChanged += m_eventHanderSymbolChanged;                                //Move marker to its own position

                            // Deriving absolute X again from the stored symbol value leaves it
                            // unchanged, because ConvMarkerXSymbol returns its input.
                            updateAbsXPosFromSymbol(index);
                            break;
                        case MarkerTrace.IQGain:
                        case MarkerTrace.IQQuad:
                        case MarkerTrace.EvmVsCarrier:
                        case MarkerTrace.UnusedToneError:
                            double markXPosition2 = GetMarkerAbsXPosition(index);
                            double xPosition2 = markXPosition2;

                            m_markerXSubCarrierArray[index].ValueChanged -= m_eventHanderSubcarrierChanged;                        //Move marker to its own position
                            m_markerXSubCarrierArray[index].Value = xPosition2;                           //Move marker to its own position
                            m_markerXSubCarrierArray[index].ValueChanged += m_eventHanderSubcarrierChanged;                        //Move marker to its own position

                            updateAbsXPosFromSubCarrier(index);
                            break;
                        case MarkerTrace.PreFreqErr:
                            double markXPosition3 = GetMarkerAbsXPosition(index);
                            double xPosition3 = markXPosition3;

                            m_markerXTimeArray[index].ValueChanged -= m_eventHanderTimeChanged;                             //Move marker to its own position
                            // Reapplying the rounded time makes the absolute X land on a whole
                            // picosecond.
                            m_markerXTimeArray[index].Value = timeAccurate(xPosition3);                               //Move marker to its own position
                            m_markerXTimeArray[index].ValueChanged += m_eventHanderTimeChanged;                              //Move marker to its own position

                            updateAbsXPosFromTime(index);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A user edit of a subcarrier entry sets the marker's absolute X.
        /// </summary>
        private void MarkerXSubCarrierChanged(object s, EventArgs args)
        {
            int markerIndex = m_markerXSubCarrierArray.FindIndex(s);
            updateAbsXPosFromSubCarrier(markerIndex);
        }
        /// <summary>
        /// Routes both radio standard and 11ac mode changes to the overridable DoRadioStdChanged.
        /// </summary>
        private void RadioStdChanged(object s, EventArgs args)
        {
            DoRadioStdChanged();
        }

        /// <summary>
        /// Applies the current radio standard: it reloads the pre-FFT bypass points and sample
        /// time, resets every marker to Polar and then sets which trace types can be selected.
        /// </summary>
        protected virtual void DoRadioStdChanged()
        {   
            // The bypass point count is stored as one less than the value Utilities returns.
            m_EndBypassPoints = (Utilities.GetPFEByPassPoints(m_radioStd) - 1);
            m_SampleTimeDelta = Utilities.GetPFESampleTime(m_radioStd);

            // DisableMarkerTrace never changes Polar's Enabled flag, so after this reset every
            // marker is on a type that the next step does not disable.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                MarkerTraceDataArray[i].Value = MarkerTrace.Polar;
            }
            DisableMarkerTrace();
        }

        /// <summary> Disable Marker Trace
        /// </summary>
        public void DisableMarkerTrace()
        {
            // Every marker gets the same set of enabled trace types, chosen by radio standard.
            WLANRadioStandard item = (WLANRadioStandard)m_radioStd.Value;

            switch (item)
            {
                // default shares this group, so ac, ax, ad and every standard not listed below
                // enable only EvmVsCarrier, EvmVsSymbol and PreFreqErr.
                case WLANRadioStandard.ac:
                case WLANRadioStandard.ax:
                case WLANRadioStandard.ad:
                default:
                {
                    for(int i = 0; i < MARKER_NUM; i++)
                    {
                        IEnumParameter idx = MarkerTraceDataArray[i];
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsCarrier).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsSymbol).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.PreFreqErr).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.MagError).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.PhaseError).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.EVMVsChip).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.IQGain).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.IQQuad).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.UnusedToneError).Enabled = false;
                    }
                    break;
                }
                // These standards also enable IQGain and IQQuad.
                case WLANRadioStandard.ag:
                case WLANRadioStandard.p:
                case WLANRadioStandard.aj:
                case WLANRadioStandard.aa:
                case WLANRadioStandard.ah:
                case WLANRadioStandard.ae:
                case WLANRadioStandard.y:
                case WLANRadioStandard.af:
                case WLANRadioStandard.ai:
                case WLANRadioStandard.a:
                case WLANRadioStandard.ab:
                case WLANRadioStandard.g:
                case WLANRadioStandard.n:
                case WLANRadioStandard.j:
                case WLANRadioStandard.ac160:
                case WLANRadioStandard.b:
                {
                     for(int i = 0; i < MARKER_NUM; i++)
                    {
                        IEnumParameter idx = MarkerTraceDataArray[i];
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsCarrier).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsSymbol).Enabled = true;                          //EVMVsch
                        idx.GetEnumMemberInfo(MarkerTrace.PreFreqErr).Enabled = true;                           //pre FFT
                        idx.GetEnumMemberInfo(MarkerTrace.MagError).Enabled = false;                            //MagErr
                        idx.GetEnumMemberInfo(MarkerTrace.PhaseError).Enabled = false;                          //phaseErr
                        idx.GetEnumMemberInfo(MarkerTrace.EVMVsChip).Enabled = false;                           //EVMVsChip
                        idx.GetEnumMemberInfo(MarkerTrace.IQGain).Enabled = true;                               //IQGain
                        idx.GetEnumMemberInfo(MarkerTrace.IQQuad).Enabled = true;                               //IQQuad
                        idx.GetEnumMemberInfo(MarkerTrace.UnusedToneError).Enabled = false;                     //UTE
                    }
                    break;
                }
                // These standards enable all OFDM-style types, including UnusedToneError.
                case WLANRadioStandard.abgn:
                case WLANRadioStandard.e:        //80216d
                case WLANRadioStandard.et:       //80216t
                case WLANRadioStandard.k:        //80216t
                case WLANRadioStandard.m:        //80216m
                case WLANRadioStandard.es:
                case WLANRadioStandard.kp:       //80216t
                case WLANRadioStandard.c:
                {
                    for(int i = 0; i < MARKER_NUM; i++)
                    {
                        IEnumParameter idx = MarkerTraceDataArray[i];
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsCarrier).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsSymbol).Enabled = true;                          //EVMVsch
                        idx.GetEnumMemberInfo(MarkerTrace.PreFreqErr).Enabled = true;                           //preFFT
                        idx.GetEnumMemberInfo(MarkerTrace.MagError).Enabled = false;                            //MagErr
                        idx.GetEnumMemberInfo(MarkerTrace.PhaseError).Enabled = false;                          //phaseErr
                        idx.GetEnumMemberInfo(MarkerTrace.EVMVsChip).Enabled = false;                           //EVMVsChip
                        idx.GetEnumMemberInfo(MarkerTrace.IQGain).Enabled = true;                               //IQGain
                        idx.GetEnumMemberInfo(MarkerTrace.IQQuad).Enabled = true;                               //IQQuad
                        idx.GetEnumMemberInfo(MarkerTrace.UnusedToneError).Enabled = true;                      //UTE
                    }
                    break;
                }
                // These standards enable only MagError, PhaseError and EVMVsChip, and they disable
                // every subcarrier, symbol and pre-FFT type.
                case WLANRadioStandard.m8:
                case WLANRadioStandard.et8:   //spec expand m8 sub card number
                case WLANRadioStandard.k8:
                {
                    for(int i = 0; i < MARKER_NUM; i++)
                    {
                        IEnumParameter idx = MarkerTraceDataArray[i];
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsCarrier).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.EvmVsSymbol).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.PreFreqErr).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.MagError).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.PhaseError).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.EVMVsChip).Enabled = true;
                        idx.GetEnumMemberInfo(MarkerTrace.IQGain).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.IQQuad).Enabled = false;
                        idx.GetEnumMemberInfo(MarkerTrace.UnusedToneError).Enabled = false;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the marker's absolute X from its subcarrier entry. Markers that are off are
        /// ignored.
        /// </summary>
        protected void updateAbsXPosFromSubCarrier(int index)
        {
            double newPosX = m_markerXSubCarrierArray[index].Value;
            double absXPos = 0;
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerType.DeltaToMarker))
                {
                    int reference = GetMarkerReference(index) - 1;
                    double refPosX = m_markerXSubCarrierArray[reference].Value;
                    // A delta entry is an offset, so the reference's entry is added back: offset
                    // 20 and reference 10 give absolute 30. The sum passes through
                    // ConvMarkerXSymbol, which returns it unchanged.
                    absXPos = ConvMarkerXSymbol(newPosX + refPosX);
                    SetMarkerAbsXPosition(index, absXPos);
                }
                else
                {
                    absXPos = ConvMarkerXSymbol(newPosX);
                    SetMarkerAbsXPosition(index, absXPos);
                }
            }
        }

        /// <summary>
        /// A user edit of a symbol entry sets the marker's absolute X.
        /// </summary>
        private void MarkerXSymbolChanged(Object sender, EventArgs args)
        {
            int markerIndex = m_markerXSymbolArray.FindIndex(sender);
            updateAbsXPosFromSymbol(markerIndex);
        }

        /// <summary>
        /// Same rule as updateAbsXPosFromSubCarrier, but it reads the symbol array: a delta entry
        /// plus the reference's entry gives the absolute X.
        /// </summary>
        protected void updateAbsXPosFromSymbol(int index)
        {
            double newPosX = m_markerXSymbolArray[index].Value;
            double absXPos = 0;
            if(GetMarkerState(index))
            {
                if(GetMarkerType(index).Equals(MarkerType.DeltaToMarker))
                {
                    int reference = GetMarkerReference(index) - 1;
                    double refPosX = m_markerXSymbolArray[reference].Value;
                    absXPos = ConvMarkerXSymbol(newPosX + refPosX);
                    
                    SetMarkerAbsXPosition(index, absXPos);
                }
                else
                {
                    absXPos = ConvMarkerXSymbol(newPosX);
                    SetMarkerAbsXPosition(index, absXPos);
                }   
            }
            
        }

        /// <summary>
        /// A user edit of a pre-FFT time sets the marker's absolute X.
        /// </summary>
        private void MarkerXTimeChanged(object sender, EventArgs args)
        {
            int markerIndex = m_markerXTimeArray.FindIndex(sender);
            updateAbsXPosFromTime(markerIndex);
        }

        /// <summary>
        /// Absolute time comes from the time entry, plus the reference's entry for a delta marker,
        /// rounded by timeAccurate.
        /// </summary>
        private void updateAbsXPosFromTime(int index)
        {
            double newPosX = m_markerXTimeArray[index].Value;
            double absXPos = 0;
            if (GetMarkerState(index))
            {
                if (GetMarkerType(index).Equals(MarkerType.DeltaToMarker))
                {
                    int reference = GetMarkerReference(index) - 1;
                    double refPosX = m_markerXTimeArray[reference].Value;
                    absXPos = timeAccurate(newPosX + refPosX);
                    SetMarkerAbsXPosition(index, absXPos);
                }
                else
                {
                    absXPos = timeAccurate(newPosX);
                    SetMarkerAbsXPosition(index, absXPos);
                }
            }
        }

        /// <summary>
        /// Rounds seconds to the nearest picosecond, so 1.0000000004e-6 becomes 1e-6. The int cast
        /// limits the time to about ±2.147e-3 s.
        /// </summary>
        private double timeAccurate(double time)
        {
            double time1 = time * 1e12;
            int temp1 = (int)Math.Round(time1);
            double time2 = temp1 / 1e12;
            return time2;
        }
        /// <summary>
        /// Returns the raw stored entry, which is an offset from the reference for a delta marker.
        /// </summary>
        public double GetMarkerSubCarr(int index)
        {
            return m_markerXSubCarrierArray[index].Value;
        }

        /// <summary>
        /// Returns the raw symbol entry, with the same offset rule for delta markers.
        /// </summary>
        public double GetMarkerSymbol(int index)
        {
            return m_markerXSymbolArray[index].Value;
        }

        /// <summary>
        /// Returns the raw stored time in seconds, rounded to the picosecond when it was written.
        /// </summary>
        public double GetMarkerTime(int index)
        {
            return m_markerXTimeArray[index].Value;
        }

    }
}
