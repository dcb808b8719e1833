/*
 * Fills VSA trace views, meaning each trace's data vector and its state, from the Bebop
 * demodulator's output and parameter dictionaries for one component carrier, which is selected by
 * ccIndex. The Setup methods write only axis and display state: domain, units, start, spacing,
 * span limits and ACP/OBW settings. The Update methods then set the data length and copy the Bebop
 * arrays into the data vector through raw pointers. Each pointer is taken with AccessPointer and
 * released with UnaccessPointer in a finally block, and a COMException with error code 1 is
 * swallowed. The averaged and instantaneous spectrum updates share one core routine. The ACP and
 * OBW summary traces find their source trace from the number at the end of their own name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;
using AgtVsaDataLib;
using SP = BriroDor.Measurements.LteAdvEvm.TraceStateParamMap;

namespace BriroDor.Measurements.LteAdvEvm
{
	using PrimitiveDataDictionary = Dictionary<string, Object>;

    public partial class TraceDataHelper
    {
        /// <summary>
        /// Fills the symbol trace with the layer-0 symbol values and the per-subcarrier channel
        /// types from Bebop. The segment start and the segment delta are set first, so each symbol
        /// segment lines up on the time axis. The data buffers are written through short* pointers,
        /// so the element type given to DataSet must match that width.
        /// </summary>
        public unsafe void UpdateSyms(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // This is the only update in this class that passes false for the typecast flag; the
            // other data updates pass true.
            bool allowHardcast = false;

            bool isDownlink = IsDownlink(bebopParam);
            // The parameter set is chosen per carrier, so ccIndex must be a valid index into
            // LteAdvParamSet and into _nonBebopParams.
            IDataDictionary paramSet = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            
            IDictionary nonBebopParam = _nonBebopParams[ccIndex];
            IIntParameter dlCount = paramSet.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double demodTimeScaleFactor = paramSet.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, paramSet);
            // Note that CpLength does not change even when alias compensation is enable, because
            // CpLength is used for offetset determination in Bebop and it shouldn't change.
            double extCpLength = 0.0;
            // Returns the measurement start time and also gives back, through extCpLength, the
            // extended CP length, which becomes the default segment delta below.
            double measStart = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out extCpLength);
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            state[BriroDor.Measurements.VSA.TraceState.XSegmentDelta] = extCpLength;

            // For an uplink NB-IoT carrier under PRACH analysis, the segment delta becomes the
            // frame duration instead of the CP length.
            if (!isDownlink && IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
            {
                state[BriroDor.Measurements.VSA.TraceState.XSegmentDelta] = GetFrameDuration(dataDictionary, bebopParam, ccIndex);
            }
                
            state[BriroDor.Measurements.VSA.TraceState.XSegmentStart] = measStart;

            SetupMarkerLabel(paramSet, isDownlink, bebopParam, nonBebopParam, state, ccIndex, "");
            // Both arrays come from layer 0 only and are read by fixed key, so a missing key or a
            // different array type makes the cast throw before any data is written.
            ArraySegmentEx<float> beboputSubcarTypes = (ArraySegmentEx<float>)bebopOutput["lteChanTypeLayer0V"];
            ArraySegmentEx<float> beboputSyms = (ArraySegmentEx<float>)bebopOutput["lteSymLayer0BV"];

            // 32 is the LED value used whenever a trace holds data; the summary traces use 33
            // together with a TrcLedReason message when they do not.
            state["TrcLedBits"] = 32;

            // The vector must be sized to the symbol count before AccessPointer, because DataRead
            // writes that many elements into the buffer.
            dataVector.DataSet(2, beboputSyms.Length, allowHardcast);
            try
            {
                IntPtr pSrc = new IntPtr(dataVector.AccessPointer);
                DataRead(beboputSyms.Length, (short*)pSrc.ToPointer(), beboputSyms);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Error code 1 is OK, because we are bypassing marshaling to improve performance
                if (e.ErrorCode != 1)
                {
                    // Any other code is rethrown as a new COMException that carries the same error
                    // code; the finally block still releases the pointer.
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }
            // Both state arrays are sized to the subcarrier-type count, and the same Bebop array
            // is copied into each, so DataLabelIdxs ends up with the same values as
            // DemodOFDMSubcarType.
            state.ItemArrayDataSet("DemodOFDMSubcarType", 2, beboputSubcarTypes.Length);
            state.ItemArrayDataSet("DataLabelIdxs", 2, beboputSubcarTypes.Length);
            try
            {
                IntPtr pSrc = new IntPtr(state.AccessPointer("DemodOFDMSubcarType"));
                IntPtr dstPtr = new IntPtr(state.AccessPointer("DataLabelIdxs"));
                DataRead(beboputSubcarTypes.Length, (short*)pSrc.ToPointer(), beboputSubcarTypes);
                DataRead(beboputSubcarTypes.Length, (short*)dstPtr.ToPointer(), beboputSubcarTypes);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Error code 1 is OK, because we are bypassing marshaling to improve performance
                if (e.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                // Both item pointers are released even when a copy threw, so neither array is left
                // locked.
                state.UnaccessPointer("DemodOFDMSubcarType");
                state.UnaccessPointer("DataLabelIdxs");
            }
        }

        /// <summary>
        /// Prepares a pre-demod spectrum trace: it sets a frequency x axis in Hz with volts on y,
        /// copies this trace's ACP/OBW settings and sets the span limits. The per-acquisition
        /// values, such as start, bin spacing and valid range, are written later by
        /// UpdatePreDemodSpectrumCore.
        /// </summary>
        public void SetupPreDemodSpectrum(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            ComponentCarrierConfgInfo ccInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            state[BriroDor.Measurements.VSA.TraceState.XDomain] = 1;
            state[BriroDor.Measurements.VSA.TraceState.XUnit] = "Hz";
            state[BriroDor.Measurements.VSA.TraceState.YUnit] = "V";

            state[BriroDor.Measurements.VSA.TraceState.InputZoom] = true;
            state[BriroDor.Measurements.VSA.TraceState.PowerData] = false;
            state[BriroDor.Measurements.VSA.TraceState.DemodType] = -1;

            // When the flag is false the key is removed instead of being set to false, so no
            // earlier value stays in the trace state.
            bool displayAllLines = dataDictionary.SafeGetValue<bool>("DisplayAllLines");
            if (displayAllLines)
            {
                state[BriroDor.Measurements.VSA.TraceState.DisplayAllLines] = dataDictionary.SafeGet<IBooleanParameter>("DisplayAllLines").Value;
            }
            else
            {
                state.Remove(TraceState.DisplayAllLines);
            }
            
            // trace.Index is 1-based and the name arrays are 0-based, so a trace with index 0
            // would read index -1 and throw.
            bool isAcpVisible = dataDictionary.SafeGetValue<bool>(NameStringAcp.AcpVisibleArray[trace.Index - 1]);
            bool isObwVisible = dataDictionary.SafeGetValue<bool>(NameStringMeas.ObwVisibleArray[trace.Index - 1]);
            SetupAcpObw(trace, dataDictionary, state, isAcpVisible, isObwVisible);

            LteAdvAcquisitionMode acquisitionMode = dataDictionary.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");
            double measCenter = (acquisitionMode == LteAdvAcquisitionMode.Sequenced) ? ccInfo.CenterFreq : ccInfo.RefFreq;
            // MeasCenter is always the carrier's CenterFreq here, whatever the acquisition mode.
            state[BriroDor.Measurements.VSA.TraceState.MeasCenter] = ccInfo.CenterFreq;
            state[NameStringMeas.IsGpVsa] = true;
            
            double sampleRate = SampleRate(bebopParam, ccIndex);
            double ifBw = (double)nonBebopParam["ActualIFBW"];
            bool isVsaAcq = dataDictionary.SafeGetValue<bool>("IsSimulatingVsa");   // Better to use "VsaInstrument" mode in VSA13 measurements
            if (isVsaAcq)
            {
                // When a VSA is being simulated, the IF bandwidth comes from the sample rate
                // instead of the hardware value; for example, 30.72 MHz / 1.28 gives 24 MHz. This
                // rate is not scaled by DemodLTETimeScaleFactor, unlike the one in
                // UpdatePreDemodSpectrumCore.
                ifBw = sampleRate / 1.28;
            }
            // The widest span allowed is the IF bandwidth, and the narrowest span is a fixed
            // value.
            state["MaxSpan"] = ifBw;
            state["MinSpan"] = 244.140625;
        }

        /// <summary>
        /// Copies each ACP setting, and separately each OBW setting, from the data dictionary into
        /// the trace state under the same key. The keys are picked by this trace's 0-based index.
        /// When a flag is false, that group's keys are neither written nor removed, so any values
        /// already in the state stay.
        /// </summary>
        private void SetupAcpObw(ITraceView trace, IDataDictionary dataDictionary,
            AgtVsaDataLib.IState state, bool isAcpVisible, bool isObwVisible)
        {
            // One variable holds each key in turn, so the read and the write in every pair always
            // use the same name.
            string unboundKey = string.Empty;
            int traceIndex = trace.Index - 1;

            if (isAcpVisible)
            {
                unboundKey = NameStringAcp.AcpVisibleArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<bool>(unboundKey);

                unboundKey = NameStringAcp.AcpAlphaArray[traceIndex];
                // The array settings go through GetDoubleArray or GetBoolArray, and the scalar
                // settings are read straight with SafeGetValue.
                state[unboundKey] = GetDoubleArray(dataDictionary, unboundKey);
                
                unboundKey = NameStringAcp.AcpBwArray[traceIndex];
                state[unboundKey] = GetDoubleArray(dataDictionary, unboundKey);

                unboundKey = NameStringAcp.AcpLimitsOnArray[traceIndex];
                state[unboundKey] = GetBoolArray(dataDictionary, unboundKey);

                unboundKey = NameStringAcp.AcpLimitsArray[traceIndex];
                state[unboundKey] = GetDoubleArray(dataDictionary, unboundKey);

                unboundKey = NameStringAcp.AcpOffsetArray[traceIndex];
                state[unboundKey] = GetDoubleArray(dataDictionary, unboundKey);

                unboundKey = NameStringAcp.AcpOffsetRrcArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<bool>(unboundKey);

                unboundKey = NameStringAcp.AcpOnArray[traceIndex];
                state[unboundKey] = GetBoolArray(dataDictionary, unboundKey);

                unboundKey = NameStringAcp.AcpRefAlphaArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<double>(unboundKey);

                unboundKey = NameStringAcp.AcpRefBwArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<double>(unboundKey);

                unboundKey = NameStringAcp.AcpRefOffsetArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<double>(unboundKey);

                unboundKey = NameStringAcp.AcpRefRrcArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<bool>(unboundKey);
            }

            if (isObwVisible)
            {
                unboundKey = NameStringMeas.ObwVisibleArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<bool>(unboundKey);

                unboundKey = NameStringMeas.ObwPercentArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<double>(unboundKey);

                unboundKey = NameStringMeas.ObwThresholdArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<double>(unboundKey);

                unboundKey = NameStringMeas.ObwThresholdOnArray[traceIndex];
                state[unboundKey] = dataDictionary.SafeGetValue<bool>(unboundKey);
            }
        }

        /// <summary>
        /// Shared body of both pre-demod spectrum updates; beboputKey selects which Bebop FFT array
        /// is shown. It derives the valid frequency band, the bin spacing, an even trace length and
        /// the marker search limits. It then copies the FFT bins centred into the data vector,
        /// padding both ends with zeros when the trace is wider than the FFT, or trimming both ends
        /// when it is narrower.
        /// </summary>
        private unsafe void UpdatePreDemodSpectrumCore(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex, string beboputKey)
        {
            bool allowHardcast = true; // Okay to pass along typecast information.
            bool isVsaAcq = dataDictionary.SafeGetValue<bool>("IsSimulatingVsa"); // Better to use "VsaInstrument" mode in VSA13 measurements

            ComponentCarrierConfgInfo ccInfo = _ccConfigInfos[ccIndex];

            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            double sampleRate = SampleRate(bebopParam, ccIndex);
            IDataDictionary paramSet = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            double demodTimeScaleFactor = paramSet.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            // The sample rate is scaled by the time scale factor, so the simulated-VSA IF
            // bandwidth below and the trace-size ratio both use the scaled rate.
            sampleRate *= demodTimeScaleFactor;

            // ActualIFBW must be a boxed double in the non-Bebop parameters, or the unboxing cast
            // throws.
            double ifBw = (double)nonBebopParam["ActualIFBW"];
            if (isVsaAcq)
            {
                ifBw = sampleRate / 1.28;
            }

            LteAdvAcquisitionMode acquisitionMode = dataDictionary.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");
            // Sequenced acquisition centres on the carrier frequency; every other mode centres on
            // the reference frequency.
            double measCenter = (acquisitionMode == LteAdvAcquisitionMode.Sequenced) ? ccInfo.CenterFreq : ccInfo.RefFreq;

            // The valid band is the IF bandwidth centred on measCenter; for example, 1 GHz ± 10
            // MHz gives 990 MHz to 1010 MHz.
            double freqValidMin = measCenter - ifBw / 2.0;
            double freqValidMax = measCenter + ifBw / 2.0;
            state[BriroDor.Measurements.VSA.TraceState.FreqValidMax] = freqValidMax;
            state[BriroDor.Measurements.VSA.TraceState.FreqValidMin] = freqValidMin;

            double resolution = (double)bebopOutput["ltePreDemodBinSpacing"];
            // An infinite or NaN bin spacing becomes 0. That zero makes XStart equal measCenter
            // and sends both marker limits to the int extremes, so they are removed.
            if (double.IsInfinity(resolution) || double.IsNaN(resolution))
            {
                resolution = 0.0;
            }
            state["XDelta"] = resolution;
            state["ResBW"] = (double)bebopOutput["ltePreDemodRbw"];
            
            int demodFftPoints = (int)bebopOutput["ltePreDemodFftPoints"]; // FFTSize for effective RB gen
            int demodFftWindowPoints = (int)bebopOutput["ltePreDemodFftWindowPoints"]; // CpLengthNormal + CpLengthExtended
            // The FFT output is interleaved complex floats, so Length / 2 is the number of
            // frequency bins.
            ArraySegmentEx<float> beboputFftOutput = (ArraySegmentEx<float>)bebopOutput[beboputKey];
            
            // Calculate trace size
            double ifBwUsed = ifBw * 1.28; // IFBW hw usage extra margin
            // Worked example: with ifBw 20 MHz and a 30.72 MHz rate, ifBwUsed is 25.6 MHz and the
            // ratio is about 0.8333. With 4096 floats, meaning 2048 bins, 1706.67 points are
            // needed.
            double ifRbRatio = ifBwUsed / sampleRate;
            double requiredPoints = ifRbRatio * (beboputFftOutput.Length / 2);
            int neededPoints = (int)(requiredPoints + 0.51); // Round
            // Clearing the low bit rounds down to an even count; for example, 1706.67 + 0.51
            // truncates to 1707, and 1707 becomes 1706.
            int traceSize = neededPoints & ~1; // Whole num of complex
            // Puts measCenter at the middle bin of the trace, so half of traceSize times the
            // spacing lies on each side.
            double xStart = measCenter - resolution * traceSize / 2.0;
            state["XStart"] = xStart;

            // Display all lines
            bool displayAllLines = dataDictionary.SafeGetValue<bool>("DisplayAllLines");
            if (displayAllLines)
            {
                state[BriroDor.Measurements.VSA.TraceState.DisplayAllLines] = dataDictionary.SafeGet<IBooleanParameter>("DisplayAllLines").Value;
            }
            else
            {
                state.Remove(TraceState.DisplayAllLines);
            }
            
            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;

            // Marker search range
            // With a zero bin spacing the limits fall outside the bin bounds, so both are removed.
            int fdSpanValidMin = (resolution != 0.0) ? Convert.ToInt32(Math.Floor(freqValidMin - xStart) / resolution + 0.4999999) : int.MinValue;
            // Worked example: spacing 15 kHz, traceSize 1706 and ifBw 20 MHz give 2.795 MHz / 15
            // kHz + 0.4999999 = 186.83, which rounds to 187 for the minimum. The maximum is 22.795
            // MHz / 15 kHz + 0.5000001 = 1520.17, which rounds to 1520.
            int fdSpanValidMax = (resolution != 0.0) ? Convert.ToInt32(Math.Floor(freqValidMax - xStart) / resolution + 0.5000001) : int.MaxValue;
            // Continuing the example, 1706 / 1.28 + 0.51 truncates to 1333 bins of actual IF
            // filter span.
            int specLen = Convert.ToInt32(traceSize / 1.28 + 0.51); // 1.28 margin is for IF filter usage
            // The filter span sits centred in the trace: (1706 - 1333) / 2 gives 186 as the first
            // bin, and 186 + 1333 gives 1519 as the upper bound.
            int binBoundMin = (traceSize - specLen) / 2;
            int binBoundMax = binBoundMin + specLen;
            // A limit is stored only when it is tighter than the filter span. In the example, 1520
            // is not below 1519, so XValidMax is removed, while 187 is above 186, so XValidMin is
            // set.
            if (fdSpanValidMax < binBoundMax)
            {
                state[BriroDor.Measurements.VSA.TraceState.XValidMax] = fdSpanValidMax;
            }
            else
            {
                state.Remove(BriroDor.Measurements.VSA.TraceState.XValidMax);
            }
            if (fdSpanValidMin > binBoundMin)
            {
                state[BriroDor.Measurements.VSA.TraceState.XValidMin] = fdSpanValidMin;
            }
            else
            {
                state.Remove(BriroDor.Measurements.VSA.TraceState.XValidMin);
            }

            // Data length set
            dataVector.DataSet(4, traceSize, allowHardcast);

            // Data copy
            bool isAliasing = (traceSize > beboputFftOutput.Length / 2);
            // Compares traceSize with the bin count B. When the trace is wider, leadingZeroLen =
            // traceSize - B; otherwise clippedLen = B - traceSize, for example 2048 - 1706 = 342.
            // Both are used below as float offsets.
            int leadingZeroLen = 0;
            int clippedLen = 0;
            if (isAliasing)
            {
                leadingZeroLen = (traceSize - beboputFftOutput.Length / 2);
            }
            else
            {
                clippedLen = beboputFftOutput.Length / 2 - traceSize;
            }

            double fftNormalWindowLength = (double)demodFftWindowPoints;
            // The zero-padding ratio is the share of the FFT size outside the window; for example,
            // a 1536-point window in a 2048-point FFT gives 0.25.
            double zeroPaddingRatio = 1.0 - fftNormalWindowLength / demodFftPoints;
            state[TraceState.ZeroPadding] = zeroPaddingRatio;


            // These are the same per-trace ACP/OBW flags that SetupPreDemodSpectrum reads, so each
            // update copies the current settings again.
            bool hasAcpData = dataDictionary.SafeGetValue<bool>(NameStringAcp.AcpVisibleArray[trace.Index - 1]);
            bool hasObwData = dataDictionary.SafeGetValue<bool>(NameStringMeas.ObwVisibleArray[trace.Index - 1]);

            SetupAcpObw(trace, dataDictionary, state, hasAcpData, hasObwData);

            try
            {
                IntPtr pSrc = new IntPtr(dataVector.AccessPointer);
                float* beboputDataSrc = (float*)pSrc.ToPointer();
                // Aliasing case: the loops write leadingZeroLen zeros, then all Length floats,
                // then leadingZeroLen zeros again. Since 2 × (traceSize - B) + 2B = 2 × traceSize,
                // the buffer is filled exactly, with half the missing bins padded on each side.
                if (isAliasing)
                {
                    for (int i = 0; i < leadingZeroLen; i++)
                    {
                        beboputDataSrc[i] = 0.0f;
                    }
                    for (int i = leadingZeroLen; i < leadingZeroLen + beboputFftOutput.Length; i++)
                    {
                        beboputDataSrc[i] = beboputFftOutput[i - leadingZeroLen];
                    }
                    for (int i = leadingZeroLen + beboputFftOutput.Length; i < leadingZeroLen * 2 + beboputFftOutput.Length; i++)
                    {
                        beboputDataSrc[i] = 0.0f;
                    }
                }
                else
                {
                    // Trimming case: the copy reads 2 × traceSize floats from float offset B -
                    // traceSize, which is half the excess bins. It therefore drops the same number
                    // of bins at each end and never reads past Length, since traceSize ≤ B. In the
                    // example it drops 171 bins at each end.
                    for (int i = clippedLen; i < clippedLen + traceSize * 2; i++)
                    {
                        beboputDataSrc[i - clippedLen] = beboputFftOutput[i];
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Error code 1 is OK, because we are bypassing marshaling to improve performance
                if (e.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }
        }

        /// <summary>
        /// Shows the "ltePreDemodSpectrumV" array through the shared spectrum update.
        /// </summary>
        public void UpdatePreDemodSpectrum(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            // Input values from Bebop: FFT spectrum raw complex array
            // Calculations to be done here.
            // 1) result len = FFT size * (IF BW/sample rate)
            // 2) result[i] = fft[FFT size * (IFBW/sample rate) /2 + i] ; i = 0 thru result len
            UpdatePreDemodSpectrumCore(trace, dataDictionary, bebopOutput, bebopParam, nonBebopParam, ccIndex, "ltePreDemodSpectrumV");
        }

        /// <summary>
        /// The instantaneous spectrum uses exactly the same state setup as the averaged one.
        /// </summary>
        public void SetupPreDemodSpectrumInst(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            SetupPreDemodSpectrum(trace, dataDictionary, bebopParam, nonBebopParam, ccIndex);
        }

        /// <summary>
        /// Differs from UpdatePreDemodSpectrum only in reading the "ltePreDemodSpectrumInstV"
        /// array.
        /// </summary>
        public void UpdatePreDemodSpectrumInst(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary noneBebopParam, int ccIndex)
        {
            UpdatePreDemodSpectrumCore(trace, dataDictionary, bebopOutput, bebopParam, noneBebopParam, ccIndex, "ltePreDemodSpectrumInstV");
        }

        /// <summary>
        /// Prepares a pre-demod search time trace: time on x in seconds, volts on y, one sample
        /// period per point, and an x start that is the capture margin taken as negative. PRACH
        /// analysis is never assumed for NB-IoT carriers here, even when IsPrachAnalysis reports
        /// it.
        /// </summary>
        public void SetupPreDemodSearchTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool isPrachAnalysis = (!IsNBIoTCarriers[ccIndex] && IsPrachAnalysis(bebopParam, ccIndex));

            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            
            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            state[BriroDor.Measurements.VSA.TraceState.AliasedData] = false;
            state[BriroDor.Measurements.VSA.TraceState.XCenterHackDisable] = true;

            // SearchPointSpan is probably not appropriate here
            // Using searchTimeFactor does not work for not sample rate part
            double sampleRate = SampleRate(bebopParam, ccIndex);
            // XDelta is one sample period; for example, 30.72 MHz gives about 32.55 ns.
            state["XDelta"] = 1.0 / sampleRate;
            state["XDomain"] = 2;
            state["XUnit"] = "Sec";
            state["YUnit"] = "V";

            double captureMargin = GetCaptureMargin(isPrachAnalysis);
            // The margin is negated, so the trace starts before time zero by the capture margin.
            state["XStart"] = (-1.0 * captureMargin);
            state["DemodType"] = -1;
            state["PowerData"] = false;
            state["DataOverload"] = false;
            state["DataRealTime"] = true;
            state["InputRange"] = 1;
            state["MeasData"] = false;
            state["TraceHintYCoord"] = (short)3;
        }

        /// <summary>
        /// Copies the whole Bebop pre-demod time array into the search time trace. The x start is
        /// moved back by the capture start that Bebop reports.
        /// </summary>
        public unsafe void UpdatePreDemodSearchTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true; // OK to pass along typecast.
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            double sampleRate = SampleRate(bebopParam, ccIndex);
            double sampleDelta = 1.0 / sampleRate;
            state["XDelta"] = sampleDelta;

            double fofdmPreDemodStartInst = (double)bebopOutput["fofdmPreDemodStartInst"];
            // A positive fofdmPreDemodStartInst moves the trace start before zero by that amount.
            state["XStart"] = fofdmPreDemodStartInst * (-1.0);

            ArraySegmentEx<float> beboputTrace = (ArraySegmentEx<float>)bebopOutput["ltePreDemodTimeV"];
            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            // DataSet takes the count of complex points, while DataRead below takes the count of
            // floats, which is Length.
            dataVector.DataSet(4, beboputTrace.Length / 2, allowHardcast); // length is complex number count
            try
            {
                IntPtr pSrc = new IntPtr(dataVector.AccessPointer);
                DataRead(beboputTrace.Length, (float*)pSrc.ToPointer(), beboputTrace);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Error code 1 is OK, because we are bypassing marshaling to improve performance
                if (e.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }
        }

        /// <summary>
        /// Writes the same time-axis state as SetupPreDemodSearchTime for the pre-demod time trace.
        /// </summary>
        public void SetupPreDemodTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            ComponentCarrierConfgInfo ccInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            
            bool isPrachAnalysis = (!IsNBIoTCarriers[ccIndex] && IsPrachAnalysis(bebopParam, ccIndex));

            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            
            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            state[BriroDor.Measurements.VSA.TraceState.AliasedData] = false;
            state[BriroDor.Measurements.VSA.TraceState.XCenterHackDisable] = true;

            // SearchPointSpan is probably not appropriate here
            // Using searchTimeFactor does not work for not sample rate part
            double sampleRate = SampleRate(bebopParam, ccIndex);
            state["XDelta"] = 1.0 / sampleRate;
            state["XDomain"] = 2;
            state["XUnit"] = "Sec";
            state["YUnit"] = "V";

            double captureMargin = GetCaptureMargin(isPrachAnalysis);
            state["XStart"] = (-1.0 * captureMargin);
            state["DemodType"] = -1;
            state["PowerData"] = false;
            state["DataOverload"] = false;
            state["DataRealTime"] = true;
            state["InputRange"] = 1;
            state["MeasData"] = false;
            state["TraceHintYCoord"] = (short)3;
        }

        /// <summary>
        /// Copies a window of the pre-demod time array, fofdmPreDemodPts complex points long, that
        /// starts at the capture offset Bebop reports. The x start is taken from the measurement
        /// start time rather than from that offset.
        /// </summary>
        public unsafe void UpdatePreDemodTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true; // OK to pass along typecast.
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            IDataDictionary demodParamSet = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            double demodTimeScaleFactor = demodParamSet.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;

            double extCpLength = 0.0;
            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, demodParamSet);
            // Note that CpLength does not change even when alias compensation is enable, because
            // CpLength is used for offetset determination in Bebop and it shouldn't change.
            double measStart = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out extCpLength);


            double numberOfPoints = (double)bebopOutput["fofdmPreDemodPts"];
            double captureStartingSpot = (double)bebopOutput["fofdmPreDemodStartInst"];
            double xStart = measStart;

            double offset = captureStartingSpot;
            // A negative capture start is clamped to 0, so the copy never begins before the first
            // sample.
            if (offset < 0)
                offset = 0.0;
            double sampleRate = SampleRate(bebopParam, ccIndex);
            double sampleDelta = 1.0 / sampleRate;
            state["XDelta"] = sampleDelta;
            state["XStart"] = xStart;

            ArraySegmentEx<float> beboputTrace = (ArraySegmentEx<float>)bebopOutput["ltePreDemodTimeV"];
            // Output size should match numberOfPoints * 2
            int traceSize = Convert.ToInt32(Math.Floor(numberOfPoints + 0.5));

            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            dataVector.DataSet(4, traceSize, allowHardcast); // length is complex number count
            // Turns the offset into a sample index; for example, 10 µs at 30.72 MHz gives 307.2,
            // which rounds to 307.
            int offsetNormalized = Convert.ToInt32(Math.Floor(offset / sampleDelta + 0.5));
            // The copy runs only when the array holds the whole window in floats. Otherwise the
            // vector keeps its new size but no data is written into it.
            if (beboputTrace.Length >= (offsetNormalized + traceSize) * 2)
            {
                try
                {
                    IntPtr pSrc = new IntPtr(dataVector.AccessPointer);
                    // The source offset is given in floats, so it is twice the sample index.
                    DataRead(traceSize * 2, (float*)pSrc.ToPointer(), beboputTrace, offsetNormalized * 2);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Error code 1 is OK, because we are bypassing marshaling to improve performance
                    if (e.ErrorCode != 1)
                    {
                        throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                    }
                }
                finally
                {
                    dataVector.UnaccessPointer();
                }
            }
        }

        /// <summary>
        /// Writes the same time-axis state as the other pre-demod time setups, this time for the
        /// raw main time trace.
        /// </summary>
        public void SetupPreDemodRawMainTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool isPrachAnalysis = (!IsNBIoTCarriers[ccIndex] && IsPrachAnalysis(bebopParam, ccIndex));

            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            
            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            state[BriroDor.Measurements.VSA.TraceState.AliasedData] = false;
            state[BriroDor.Measurements.VSA.TraceState.XCenterHackDisable] = true;

            // SearchPointSpan is probably not appropriate here
            // Using searchTimeFactor does not work for not sample rate part
            double sampleRate = SampleRate(bebopParam, ccIndex);
            state["XDelta"] = 1.0 / sampleRate;
            state["XDomain"] = 2;
            state["XUnit"] = "Sec";
            state["YUnit"] = "V";

            double captureMargin = GetCaptureMargin(isPrachAnalysis);
            state["XStart"] = (-1.0 * captureMargin);
            state["DemodType"] = -1;
            state["PowerData"] = false;
            state["DataOverload"] = false;
            state["DataRealTime"] = true;
            state["InputRange"] = 1;
            state["MeasData"] = false;
            state["TraceHintYCoord"] = (short)3;
        }

        /// <summary>
        /// Copies the whole pre-demod time array like UpdatePreDemodSearchTime, but leaves XStart
        /// as the setup wrote it.
        /// </summary>
        public unsafe void UpdatePreDemodRawMainTime(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true; // OK to pass along typecast.
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            double sampleRate = SampleRate(bebopParam, ccIndex);
            double sampleDelta = 1.0 / sampleRate;
            state["XDelta"] = sampleDelta;


            ArraySegmentEx<float> beboputTrace = (ArraySegmentEx<float>)bebopOutput["ltePreDemodTimeV"];

            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            dataVector.DataSet(4, beboputTrace.Length / 2, allowHardcast); // length is complex number count
            try
            {
                IntPtr pSrc = new IntPtr(dataVector.AccessPointer);
                DataRead(beboputTrace.Length, (float*)pSrc.ToPointer(), beboputTrace);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // Error code 1 is OK, because we are bypassing marshaling to improve performance
                if (e.ErrorCode != 1)
                {
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", e.ErrorCode);
                }
            }
            finally
            {
                dataVector.UnaccessPointer();
            }
        }

        /// <summary>
        /// Marks an ACP summary trace as valid or invalid from the trace it summarises. The number
        /// after "Acp Summary Trc" in its name is the 1-based index of the source trace; for
        /// example, "Acp Summary Trc2" reads the data name of trace 2. Summary traces therefore
        /// have to be numbered in the same order as the traces they follow.
        /// </summary>
        public void SetupAcpSummaryTrace(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true;
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            string traceName = trace.DataName;
            int visibleTrcIdx = -1;
            int inputTraceIndex = 1;
            bool hasSpectrum = false;
            if (traceName.StartsWith("Acp Summary Trc")) // This numbering must match in many places.
            {
                string valueStr = traceName.Substring("Acp Summary Trc".Length);
                // If the suffix is not an integer, the source index stays at 1.
                if (int.TryParse(valueStr, out visibleTrcIdx))
                {
                    inputTraceIndex = visibleTrcIdx; // Must be in order so this kind of hack works.
                }
                string inputTracealiasName = dataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, inputTraceIndex));
            	// A source whose data name contains "Spectrum1" counts as a spectrum; that test
            	// also matches "Inst Spectrum1".
            	if (inputTracealiasName.Contains("Spectrum1") ||
	                inputTracealiasName.Contains("Inst Spectrum1"))
	            {
	                hasSpectrum = true;
	            }
            }
            if (hasSpectrum)
            {                
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            }
            else
            {
                // 33 together with a reason text marks the trace as having no valid ACP source;
                // the text names the source index it tried.
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 33;
                state[BriroDor.Measurements.VSA.TraceState.TrcLedReason] = "ACP not enabled or not valid for Trace" + inputTraceIndex;
            }

            // Passing a fake typecast array.  Really we need to make the null array in Interop code.
            float[] null_array = new float[2];
            null_array[0] = 0.0f;
            null_array[1] = 0.0f;
            dataVector.DataSet(4, null_array.Length / 2, allowHardcast);
            dataVector.DataCopy = null_array;
        }

        /// <summary>
        /// Like SetupAcpSummaryTrace, but it also needs ACP to be visible on the source trace. When
        /// it is, the source trace's ACP output item 1 state is copied into this trace's state.
        /// </summary>
        public void UpdateAcpTrace(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true;
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;

            bool acpOn = false;
            int visibleTrcIdx = -1;
            int inputTraceIndex = 1;
            bool hasSpectrum = false;
            string traceName = trace.DataName;
            if (traceName.StartsWith("Acp Summary Trc")) // This numbering must match in many places.
            {
                string valueStr = traceName.Substring("Acp Summary Trc".Length);
                if (int.TryParse(valueStr, out visibleTrcIdx))
                {
                    inputTraceIndex = visibleTrcIdx; // Must be in order so this kind of hack works.
                }
                string inputTracealiasName = dataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, inputTraceIndex));
                if (inputTracealiasName.Contains("Spectrum1") ||
                    inputTracealiasName.Contains("Inst Spectrum1"))
                {
                    acpOn = dataDictionary.SafeGetValue<bool>(NameStringAcp.AcpVisibleArray[inputTraceIndex - 1]);
                    if (acpOn)
                    {
                        hasSpectrum = true;
                    }
                }
            }

            if (hasSpectrum)
            {
                // Parent is indexed from 0, so the 1-based source index parsed from the name is
                // reduced by one.
                ITraceView modelTrace = trace.Parent[inputTraceIndex - 1];
                AgtVsaDataLib.IState modelState = modelTrace.Acp.get_OutputItem((short)1) as AgtVsaDataLib.IState;
                modelState.CopyTo(state);
                // Reassigned after CopyTo, so the LED value in effect is 32 whatever the copied
                // state held.
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            }
            else
            {
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 33;
                state[BriroDor.Measurements.VSA.TraceState.TrcLedReason] = "ACP not enabled or not valid for Trace" + inputTraceIndex;
            }

            // Passing a fake typecast array.  Really we need to make the null array in Interop code.
            float[] null_array = new float[2];
            null_array[0] = 0.0f;
            null_array[1] = 0.0f;
            dataVector.DataSet(4, null_array.Length / 2, allowHardcast);
            dataVector.DataCopy = null_array;
        }
        

        /// <summary>
        /// Same validity check as SetupAcpSummaryTrace, keyed on the "Obw Summary Trc" prefix; only
        /// the source name is tested, not an OBW flag.
        /// </summary>
        public void SetupObwSummaryTrace(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, IDictionary nonBebopParam, int ccIndex)
        {
            bool allowHardcast = true;
            IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;

            string traceName = trace.DataName;
            int visibleTrcIdx = -1;
            int inputTraceIndex = 1;
            bool hasSpectrum = false;
            if (traceName.StartsWith("Obw Summary Trc")) // This numbering must match in many places.
            {
                string valueStr = traceName.Substring("Obw Summary Trc".Length);
                if (int.TryParse(valueStr, out visibleTrcIdx))
                {
                    inputTraceIndex = visibleTrcIdx; // Must be in order so this kind of hack works.
                }
                string inputTracealiasName = dataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, inputTraceIndex));
                if (inputTracealiasName.Contains("Spectrum1") ||
                    inputTracealiasName.Contains("Inst Spectrum1"))
                {
                    hasSpectrum = true;
                }
            }
            if (hasSpectrum)
            {
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 32;
            }
            else
            {
                state[BriroDor.Measurements.VSA.TraceState.TrcLedBits] = 33;
                // The reason text is the same string the ACP summary traces use.
                state[BriroDor.Measurements.VSA.TraceState.TrcLedReason] = "ACP not enabled or not valid for Trace" + inputTraceIndex;
            }

            // Passing a fake typecast array.  Really we need to make the null array in Interop code.
            float[] null_array = new float[2];
            null_array[0] = 0.0f;
            null_array[1] = 0.0f;
            dataVector.DataSet(4, null_array.Length / 2, allowHardcast);
            dataVector.DataCopy = null_array;
        }
    }
}
