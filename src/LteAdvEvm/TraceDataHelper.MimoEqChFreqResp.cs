/*
 * Prepares and fills display traces for per-antenna channel frequency response results and several
 * related per-slot demodulation traces. SetupMimoEqChFreqRespCore writes axis, scaling, segment,
 * averaging and limit keys into a trace's state, choosing them by comparing the traceType string
 * with fixed names. The two Update methods read a channel estimate array and a matching color
 * array from the analysis output dictionary. They copy the estimate into the trace's data vector,
 * then give each color entry a value based on which antenna/input path block it falls in and
 * whether that path is active. The two Update methods follow the same steps and differ only in the
 * output keys they read.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Hooks;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.PlatformDatabase;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BriroDor.Measurements.LteAdvEvm
{ 
    public partial class TraceDataHelper
    {
        /// <summary>
        /// MIMO - Equalizer Channel Freq Response
        /// </summary>
        public void SetupMimoEqChFreqRespCore(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex, string traceType)
        {
            // Parameter set for this component carrier; in this method it is used only by the
            // marker label call at the end.
            IDataDictionary lteAdvParamSet = dataDictionary.SafeGet<Keysight.SA.Data.DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);

            bool isDownlink = IsDownlink(bebopParam);

            ComponentCarrierConfgInfo confgInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);

            // Per-carrier settings, passed unchanged to SetupMarkerLabel.
            IDictionary localNonBebopParams = this._nonBebopParams[ccIndex];


            // Fixed at 1, so ChannelNum and LogicalChanNum become 1 and the segment naming loop
            // below runs once, giving every name the suffix "Rx0".
            int numberOfLines = 1;

            int numberOfSc = confgInfo.SubcarrierOccupied;
            // Puts the occupied subcarriers symmetrically around the centre frequency. Example:
            // CenterFreq 1,000,000 Hz, spacing 15,000 Hz and 5 subcarriers give 1,000,000 −
            // 15,000·4/2 = 970,000, so the points fall at 970k, 985k, 1,000k, 1,015k and 1,030k
            // Hz.
            double Xstart = (confgInfo.CenterFreq - (confgInfo.SubcarrierSpacing * (double)(numberOfSc - 1) / (double)2));

            AgtVsaDataLib.IState state = trace.DataState;

            // Removing these keys and ZeroPadding means they are absent afterwards, whatever an
            // earlier setup left in this state.
            state.Remove("FreqValidMin");
            state.Remove("FreqValidMax");
            state["AliasedData"] = false;
            // The IQ Offset Per Slot type gets no ResBW; its branch further down also switches the
            // X axis to time.
            if (string.Compare(traceType, "Demod IQ Offset Per Slot1") != 0)
            {
                state["ResBW"] = confgInfo.SubcarrierSpacing;  // no unit
            }
            state["XDelta"] = confgInfo.SubcarrierSpacing;
            state["XDomain"] = (int)1;  //frequency
            state["XUnit"] = "Hz";
            state["XCenterHackDisable"] = true;
            state.Remove("ZeroPadding");
            state["DemodAttrib"] = true;
            state["XStart"] = Xstart;
            var isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            // Set only for uplink PRACH analysis and removed in every other case. The Per Slot and
            // IQ Offset branches below remove it again, whatever this step did.
            if (!isDownlink&isPrachAnalysis)
            {
                state["DemodLTEXAxisSubframeTraces"] = true;
            }
            else
            {
                state.Remove("DemodLTEXAxisSubframeTraces");
            }
            state["YUnit"] = "";
            state["DataXferFunc"] = true;
            state["MeasData"] = false;
            // 10^0.25 ≈ 1.778 and 10^-0.25 ≈ 0.562, a range symmetric around 1 on a log scale.
            state["TraceHintYMax"] = Math.Pow(10.0, 0.25);
            state["TraceHintYMin"] = Math.Pow(10.0, -0.25);
            state["TraceHintYCoord"] = 4;  // best fit camera mode, graph area is defined with % of display are
            state["TraceHintYRefPos"] = 0.5;
            state.Remove("TraceHintYOnlySyms");
            // DataLabelIdxs is forced to false except for the two Demod Diff types and the Demod
            // Per Slot type. The Update methods later replace it with an item array.
            if ((string.Compare(traceType, "Demod Eq Chan Freq Resp Diff1") != 0) && (string.Compare(traceType, "Demod Inst Eq Chan Freq Resp Diff1") != 0) && (string.Compare(traceType, "Demod Per Slot Eq Chan Freq Resp1") != 0))
            {
                state["DataLabelIdxs"] = false;
            }
            // Only the two MIMO types get path segments: one segment per antenna port for each
            // line, each segment as long as the subcarrier count.
            if ((string.Compare(traceType, "MIMO Eq Chan Freq Resp1") == 0) || (string.Compare(traceType, "MIMO Eq Chan Freq Resp Diff1") == 0))
            {
                state["DemodOutPtsPerSym"] = (long)1;
                state["XSegmentDelta"] = (long)1;
                state["XSegmentDomain"] = (short)3;
                state["XSegmentStart"] = (long)0;
                state["XSegmentUnit"] = "Path";
                state["XSegmentDraw"] = (short)1;
                // The Diff type has one point fewer per segment. For example, 1200 occupied
                // subcarriers give 1199.
                state["XSegmentLen"] = (string.Compare(traceType, "MIMO Eq Chan Freq Resp Diff1") == 0) ? confgInfo.SubcarrierOccupied - 1 : confgInfo.SubcarrierOccupied;
                var numAntennaPort = NumberOfAntennaPort(bebopParam, ccIndex);
                // Turns the value from NumberOfAntennaPort into a count: 1→1, 2→2, 3→4. The Update
                // methods use the same mapping, so their colour blocks line up with these
                // segments.
                numAntennaPort = (int)Math.Pow(2, numAntennaPort - 1);
                int segIndex = 1;
                for (int lineIndex = 0; lineIndex < numberOfLines; lineIndex++)
                {
                    for (int antennaIndex = 0; antennaIndex < numAntennaPort; antennaIndex++)
                    {
                        // Segment names are keyed from index 1 upward. With two ports they are
                        // "C-RS0/Rx0" at index 1 and "C-RS1/Rx0" at index 2.
                        state[state.get_SubKey("XSegmentNames", "Idx", segIndex++)] = "C-RS" + antennaIndex + "/" + "Rx" + lineIndex;
                    }
                }
            }

            // Common averaging and channel keys shared by both MIMO types, the two Demod Diff
            // types and the Demod Per Slot type.
            if ((string.Compare(traceType, "MIMO Eq Chan Freq Resp1") == 0) || (string.Compare(traceType, "MIMO Eq Chan Freq Resp Diff1") == 0) ||
                (string.Compare(traceType, "Demod Eq Chan Freq Resp Diff1") == 0) ||
                (string.Compare(traceType, "Demod Inst Eq Chan Freq Resp Diff1") == 0) || (string.Compare(traceType, "Demod Per Slot Eq Chan Freq Resp1") == 0)
                )
            {
                state["Avg2DType"] = 1;
                state["ChannelNum"] = (int)numberOfLines;
                state["DataOverload"] = false;
                state["DataRealTime"] = false;
                state.Remove("DisplayAllLines");
                state.Remove(NameStringMeas.IsGpVsa);
                state["LogicalChanNum"] = (int)numberOfLines;
                state["LogicalChanOper"] = 0;
                state["PowerData"] = false;
                state.Remove("RestartMeas");
                state.Remove("UserCalConstsOn");
                state.Remove("TimeCorrectionsOff");
            }

            if ((string.Compare(traceType, "Demod Eq Chan Freq Resp1") == 0) ||
                (string.Compare(traceType, "Demod Inst Eq Chan Freq Resp1") == 0) ||
                (string.Compare(traceType, "Demod Eq Chan Freq Resp Diff1") == 0) ||
                (string.Compare(traceType, "Demod Inst Eq Chan Freq Resp Diff1") == 0) ||
                (string.Compare(traceType, "Demod Per Slot Eq Chan Freq Resp1") == 0))
            {
                // For these Demod types the subcarrier-type key is cleared. For the MIMO types the
                // Update methods fill it with the colour array instead.
                state["DemodOFDMSubcarType"] = null;
            }

            if ((string.Compare(traceType, "Demod Freq Err Per Slot1") != 0) && (string.Compare(traceType, "Demod IQ Offset Per Slot1") != 0))
            {
                // Integer division truncates toward zero: 1200 subcarriers give −600 and 5 give
                // −2. The two per-slot error and offset types are left out.
                state["DemodOFDMSubcarStrt"] = (int)(-numberOfSc / 2);
            }
            // Builds "DataLabelIdxs,DataLabel". The same list is used for both row and column
            // exclusion in 2-D averaging.
            string excludedKeys = string.Format(
                "{0},{1}",
                "DataLabelIdxs", "DataLabel");
            state["Avg2DColExclKeys"] = excludedKeys;
            state["Avg2DRowExclKeys"] = excludedKeys;

            // Per Slot overrides: each segment is one slot instead of one antenna path.
            if (string.Compare(traceType, "Demod Per Slot Eq Chan Freq Resp1") == 0)
            {
                state.Remove("DemodLTEXAxisSubframeTraces");
                state["XSegmentDelta"] = (long)1;
                state["XSegmentDomain"] = (short)3;
                state["XSegmentStart"] = (long)0;
                state["XSegmentUnit"] = "Slot ";
                state["XSegmentDraw"] = (short)1;
                // Take numSc, ignore frame offset scenario as slot index does not shift
                state["XSegmentLen"] = confgInfo.SubcarrierOccupied;
                // The limit setup applies only to uplink. Downlink per-slot traces get no Lim1
                // keys here.
                if (!isDownlink)
                {
                    state["InputCenter"] = confgInfo.CenterFreq;
                    state["InputZoom"] = true;
                    state["Lim1_Display"] = (int)1;  // Limits.  Needed for FE Limit panel
                    state["Lim1_Draw"] = (int)1;
                    state["Lim1_Enable"] = true;
                    state["Lim1_Fail"] = (int)1;  // upper
                    state["Lim1_Name"] = "Upper";
                    state["Lim1_XDomain"] = (int)1;  // one axis array
                    state["Lim1_XRef"] = (int)1;   // x ref relative to traces
                    state["Lim1_YFormat"] = (int)1;  // user defined
                    state["Lim1_YMargin"] = (double)0.0;   // default setting
                    state["Lim1_YRef"] = (int)2;  // own intercept
                    state["Lim1_YRefUser"] = (int)0;
                    state["Lim1_YSide"] = (int)0;  // total
                    state["Lim1_YUnit"] = (int)0;  // dB for relative values
                    state["Lim1_YRefTrace"] = "DemodAvgDataPower";
                    state["UpdateLimitsReqd"] = true;
                    state["TstLimCount"] = (int)1;  // fix count lim number, Lim1_Count is a read only for ID_LIM
                    // get some stuff from parent
                    state[NameStringMeas.LimVisibleArray[trace.Index - 1]] = dataDictionary.SafeGetValue<bool>(NameStringMeas.LimVisibleArray[trace.Index - 1]);
                    state[NameStringMeas.LimFromArray[trace.Index - 1]] = dataDictionary.SafeGetValue<int>(NameStringMeas.LimFromArray[trace.Index - 1]);
                }
            }

            // update Freq Err Per Slot trace
            if (string.Compare(traceType, "Demod Freq Err Per Slot1") == 0)
            {
                // Freq Err Per Slot gets slot segments without an XSegmentLen. Its uplink limit
                // keys match the Per Slot set but leave out InputCenter, UpdateLimitsReqd,
                // TstLimCount and the visibility/source copies.
                state["XSegmentDelta"] = (long)1;
                state["XSegmentDomain"] = (short)3;
                state["XSegmentStart"] = (long)0;
                state["XSegmentUnit"] = "slot";
                state["XSegmentDraw"] = (short)1;
                if (!isDownlink)
                {
                    state["Lim1_Display"] = (int)1;  // Limits.  Needed for FE Limit panel
                    state["Lim1_Draw"] = (int)1;
                    state["Lim1_Enable"] = true;
                    state["Lim1_Fail"] = (int)1;  // upper
                    state["Lim1_Name"] = "Upper";
                    state["Lim1_XDomain"] = (int)1;  // one axis array
                    state["Lim1_XRef"] = (int)1;   // x ref relative to traces
                    state["Lim1_YFormat"] = (int)1;  // user defined
                    state["Lim1_YMargin"] = (double)0.0;   // default setting
                    state["Lim1_YRef"] = (int)2;  // own intercept
                    state["Lim1_YRefUser"] = (int)0;
                    state["Lim1_YSide"] = (int)0;  // total
                    state["Lim1_YUnit"] = (int)0;  // dB for relative values
                    state["Lim1_YRefTrace"] = "DemodAvgDataPower";
                }
            }

            // Runs after the general assignments, so its XDomain, XUnit, PowerData and Y hint
            // values replace the frequency-axis values set earlier. The Y range becomes 10^-10 to
            // 1.
            if (string.Compare(traceType, "Demod IQ Offset Per Slot1") == 0)
            {
                state["DemodOutPtsPerSym"] = (long)1;
                state["DemodLTERBSlotTraces"] = true;
                state.Remove("DemodLTEXAxisSubframeTraces");
                state["YUnit"] = "";
                state["MeasData"] = false;
                state["TraceHintYMax"] = Math.Pow(10.0, 0);
                state["TraceHintYMin"] = Math.Pow(10.0, -10.0);
                state["YUnit"] = "";
                state["TraceHintYRefPos"] = 0.5;
                state["TraceHintYCoord"] = 4;  // best fit camera mode, graph area is defined with % of display are
                state["PowerData"] = true;
                state["XDomain"] = (int)2;  //Time
                state["XUnit"] = "Sec";
            }

            // Marker labels are set up for every type except the two Demod Diff types.
            if ((string.Compare(traceType, "Demod Eq Chan Freq Resp Diff1") != 0) && (string.Compare(traceType, "Demod Inst Eq Chan Freq Resp Diff1") != 0))
            {
                //Setup marker
                SetupMarkerLabel(lteAdvParamSet, isDownlink, bebopParam, localNonBebopParams, state, ccIndex, string.Empty);
            }
        }

        /// <summary>
        /// MIMO - Equalizer Channel Freq Response
        /// </summary>
        public unsafe void UpdateMimoEqChFreqResp(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Always true, so the guard below and the point count treat the estimate as pairs of
            // floats.
            bool oneDimension = true;
            bool isDownlink = IsDownlink(bebopParam);
            IDataDictionary lteAdvParamSet = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            AgtVsaDataLib.IDataVector dv = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            ArraySegmentEx<float> bebopTrace = null;
            ArraySegmentEx<float> bebopTraceColor = null;
            // NB-IoT carriers read their own output keys. Every other carrier reads the LTE keys.
            if (IsNBIoTCarriers[ccIndex])
            {
                bebopTrace = (ArraySegmentEx<float>)bebopOutput["nbiotChanEstPerAntennaV2D"];
                bebopTraceColor = (ArraySegmentEx<float>)bebopOutput["nbiotChanEstPerAntennaV2DColor"];
            }
            else
            {
                bebopTrace = (ArraySegmentEx<float>)bebopOutput["lteChanEstPerAntennaV2D"];
                bebopTraceColor = (ArraySegmentEx<float>)bebopOutput["lteChanEstPerAntennaV2DColor"];
            }

            // A missing array, an empty estimate, or a single float (which would give zero points
            // after halving) clears the trace and stops here.
            if (bebopTrace == null || bebopTraceColor == null || bebopTrace.Length < 1 || (bebopTrace.Length == 1 && oneDimension))
            {
                ClearTrace(trace);
                return;
            }
            var traceLength = bebopTrace.Length;
            // The vector gets half as many points as there are floats, e.g. 2400 floats → 1200
            // points, while DataRead below is given the full float count.
            dv.DataSet(4, traceLength / (oneDimension ? 2 : 1), oneDimension);
            // 1 << 5 = 32.
            state["TrcLedBits"] = (int)(1 << 5);
            state["Avg2DType"] = 1;
            try
            {
                // The raw pointer is valid only until UnaccessPointer. The finally block releases
                // it even when the copy throws.
                IntPtr firstElement = new IntPtr(dv.AccessPointer);
                DataRead(traceLength, (float*)firstElement.ToPointer(), bebopTrace);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COMException with error code 1 is swallowed and the method continues. Any
                // other code is thrown again as a new COMException with the same code.
                if (ex.ErrorCode != 1) // all other COMExceptions are rethrown
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ex.ErrorCode);
            }
            finally
            {
                dv.UnaccessPointer();
            }

            // Whether inactive paths still get a colour; the key is chosen by carrier type, like
            // the arrays above.
            bool addInactivePaths = IsNBIoTCarriers[ccIndex] ? SafegetBebopParamOutput<bool>(bebopParam, "nbiotIncludeInactivePaths", ccIndex) : SafegetBebopParamOutput<bool>(bebopParam, "lteIncludeInactivePaths", ccIndex);
            ArraySegmentEx<float> activeAntennaArray = IsNBIoTCarriers[ccIndex] ? (ArraySegmentEx<float>)bebopOutput["nbiotDetAntennaV"] : (ArraySegmentEx<float>)bebopOutput["lteDetAntennaV"];
            var numInputChannel = SafegetBebopParamOutput<int>(bebopParam, "lteNumInputChannels", 1, ccIndex);
            var numAntennaPort = NumberOfAntennaPort(bebopParam, ccIndex);
            numAntennaPort = (int)Math.Pow(2, numAntennaPort - 1);
            // Number of colour blocks. For example, 4 ports (2^(3−1)) × 2 input channels = 8
            // blocks.
            var numItems = numAntennaPort * numInputChannel;

            // Sizes the two state item arrays to the colour and estimate lengths before their
            // pointers are taken.
            state.ItemArrayDataSet("DemodOFDMSubcarType", (short)2, bebopTraceColor.Length);
            state.ItemArrayDataSet("DataLabelIdxs", (short)2, bebopTrace.Length);
            try
            {
                IntPtr firstElement = new IntPtr(state.get_AccessPointer("DemodOFDMSubcarType"));
                IntPtr firstElementIdx = new IntPtr(state.get_AccessPointer("DataLabelIdxs"));
                int orgNum = 33;
                int itemNumber = 0;
                for (int i = 0; i < bebopTraceColor.Length; i++)
                {
                    // Splits the colour array into numItems equal blocks. With 800 entries and 8
                    // items the block size is 100, so i = 250 gives item 2. The colour length must
                    // be at least numItems, or the divisor is zero.
                    itemNumber = i / (bebopTraceColor.Length / (numItems));
                    orgNum = itemNumber;
                    // Each threshold reached pushes the value up by one, so 6, 15, 24 and 33 are
                    // never produced. Items 0–5 stay 0–5, item 6 becomes 7, item 14 becomes 16,
                    // item 22 becomes 25 and item 30 becomes 34.
                    if (orgNum >= 6)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 15)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 24)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 33)
                    {
                        orgNum++;
                    }
                    // The stored value is the adjusted number plus 33, e.g. item 0 → 33 and item 6
                    // → 40. It is 0 when no detection array exists, or when the path's detection
                    // value is 0 and inactive paths are excluded. itemNumber indexes the detection
                    // array, so that array needs an entry for each block.
                    bebopTraceColor[i] = (activeAntennaArray == null) ? 0 : (short)((addInactivePaths || activeAntennaArray[itemNumber] != 0f) ? orgNum + 33 : 0);
                }
                // Copies the colour values into the subcarrier-type array and the estimate into
                // the label-index array, both through short pointers.
                DataRead(bebopTraceColor.Length, (short*)firstElement.ToPointer(), bebopTraceColor);
                DataRead(bebopTrace.Length, (short*)firstElementIdx.ToPointer(), bebopTrace);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.ErrorCode != 1) // all other COMExceptions are rethrown
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ex.ErrorCode);
            }
            finally
            {
                // Both item-array pointers are released in finally, even if the loop or a copy
                // throws.
                state.UnaccessPointer("DemodOFDMSubcarType");
                state.UnaccessPointer("DataLabelIdxs");
            }
        }

        /// <summary>
        /// MIMO - Equalizer Channel Freq Response Diff
        /// </summary>
        public unsafe void UpdateMimoEqChFreqRespDiff(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // Same flow as UpdateMimoEqChFreqResp, but it reads the difference estimate and its
            // colour array.
            bool oneDimension = true;

            AgtVsaDataLib.IDataVector dv = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            ArraySegmentEx<float> bebopTrace = null;
            ArraySegmentEx<float> bebopTraceColor = null;
            if (IsNBIoTCarriers[ccIndex])
            {
                bebopTrace = (ArraySegmentEx<float>)bebopOutput["nbiotChanEstDiffPerAntennaV2D"];
                bebopTraceColor = (ArraySegmentEx<float>)bebopOutput["nbiotChanEstDiffPerAntennaV2DColor"];
            }
            else
            {
                bebopTrace = (ArraySegmentEx<float>)bebopOutput["lteChanEstDiffPerAntennaV2D"];
                bebopTraceColor = (ArraySegmentEx<float>)bebopOutput["lteChanEstDiffPerAntennaV2DColor"];
            }

            // The same guard applies: a missing, empty or single-float difference array clears the
            // trace instead of resizing it.
            if (bebopTrace == null || bebopTraceColor == null || bebopTrace.Length < 1 || (bebopTrace.Length == 1 && oneDimension))
            {
                ClearTrace(trace);
                return;
            }
            var traceLength = bebopTrace.Length;
            // Point count is half the float count, matching the non-difference trace.
            dv.DataSet(4, traceLength / (oneDimension ? 2 : 1), oneDimension);
            state["TrcLedBits"] = (int)(1 << 5);
            state["Avg2DType"] = 1;
            try
            {
                IntPtr firstElement = new IntPtr(dv.AccessPointer);
                DataRead(traceLength, (float*)firstElement.ToPointer(), bebopTrace);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only error code 1 is swallowed. Other codes are thrown again as a new
                // COMException carrying the same code.
                if (ex.ErrorCode != 1) // all other COMExceptions are rethrown
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ex.ErrorCode);
            }
            finally
            {
                dv.UnaccessPointer();
            }
            // The inactive-path flag and detection array use the same keys as the non-difference
            // trace, so both traces colour paths the same way.
            bool addInactivePaths = IsNBIoTCarriers[ccIndex] ? SafegetBebopParamOutput<bool>(bebopParam, "nbiotIncludeInactivePaths", ccIndex) : SafegetBebopParamOutput<bool>(bebopParam, "lteIncludeInactivePaths", ccIndex);
            ArraySegmentEx<float> activeAntennaArray = IsNBIoTCarriers[ccIndex] ? (ArraySegmentEx<float>)bebopOutput["nbiotDetAntennaV"] : (ArraySegmentEx<float>)bebopOutput["lteDetAntennaV"];
            var numInputChannel = SafegetBebopParamOutput<int>(bebopParam, "lteNumInputChannels", 1, ccIndex);
            var numAntennaPort = NumberOfAntennaPort(bebopParam, ccIndex);
            numAntennaPort = (int)Math.Pow(2, numAntennaPort - 1);
            // Block count equals the path segments that setup defines for the MIMO types.
            var numItems = numAntennaPort * numInputChannel;

            state.ItemArrayDataSet("DemodOFDMSubcarType", (short)2, bebopTraceColor.Length);
            state.ItemArrayDataSet("DataLabelIdxs", (short)2, bebopTrace.Length);
            try
            {
                IntPtr firstElement = new IntPtr(state.get_AccessPointer("DemodOFDMSubcarType"));
                IntPtr firstElementIdx = new IntPtr(state.get_AccessPointer("DataLabelIdxs"));
                int orgNum = 33;
                int itemNumber = 0;
                for (int i = 0; i < bebopTraceColor.Length; i++)
                {
                    // Block index per colour entry, computed as in the non-difference method. The
                    // colour length must be at least numItems.
                    itemNumber = i / (bebopTraceColor.Length / (numItems));
                    orgNum = itemNumber;
                    // Same threshold steps, so 6, 15, 24 and 33 are never produced before the
                    // offset of 33 is added.
                    if (orgNum >= 6)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 15)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 24)
                    {
                        orgNum++;
                    }
                    if (orgNum >= 33)
                    {
                        orgNum++;
                    }
                    // Entries for paths that are inactive, or when no detection array exists, are
                    // written as 0 unless inactive paths are included.
                    bebopTraceColor[i] = (activeAntennaArray == null) ? 0 : (short)((addInactivePaths || activeAntennaArray[itemNumber] != 0f) ? orgNum + 33 : 0);
                }
                // Fills the subcarrier-type and label-index item arrays sized just above.
                DataRead(bebopTraceColor.Length, (short*)firstElement.ToPointer(), bebopTraceColor);
                DataRead(bebopTrace.Length, (short*)firstElementIdx.ToPointer(), bebopTrace);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.ErrorCode != 1) // all other COMExceptions are rethrown
                    throw new System.Runtime.InteropServices.COMException("Error during interop copy", ex.ErrorCode);
            }
            finally
            {
                // Releases both item-array pointers whatever happened in the copy.
                state.UnaccessPointer("DemodOFDMSubcarType");
                state.UnaccessPointer("DataLabelIdxs");
            }
        }

    }

}
