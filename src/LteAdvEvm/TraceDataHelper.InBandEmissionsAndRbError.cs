/*
 * Fills VSA trace views for one component carrier with per-resource-block results read from a
 * dictionary of analysis outputs: in-band emission power with limit lines, RB power, and RB error
 * magnitude, each plotted against frequency or against time. When IsNBIoTCarriers is set for the
 * carrier, a separate per-tone layout is used. Each update reads the carrier geometry, writes axis
 * keys into the trace's IState and sizes the trace's data vector. It then copies managed float
 * arrays into native buffers through DataRead, DataReadDouble or Shuffle2DDataRead while an access
 * pointer is held, and releases that pointer in a finally block. The public wrappers differ only
 * in the trace-name string they pass to the shared cores, and that string decides which axis is
 * primary. SetupRbErrorCore writes XStart and XDelta, which the update cores swap with the segment
 * keys for time traces, so setup must run before update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AgtVsaDataLib;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Agilent.Vsa.Assets.Interop;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {

        /// <summary>
        /// Builds the in-band emissions trace for one analysis slot. It picks one row of the
        /// slot-by-RB output arrays, turns its power into magnitude, and derives limit-line points
        /// from RBs whose type code is 0xF and whose limit value is nonzero. The chosen row is
        /// compacted in place into the first numRB entries of the bebopOutput arrays, so after this
        /// call those arrays no longer hold their original first row.
        /// </summary>
        public unsafe void UpdateInBandEmissions(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            IDataDictionary lteDataDictionary = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            bool isIsUseRelPowerLevels = lteDataDictionary.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            IIntParameter dlCountParameter = lteDataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double timeScaleFactor = lteDataDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            float reference_impedance = (float)((IImpedanceParameter)dataDictionary["Impedance"]).Value;
            int offsetInSlots = MeasureOffsetInSlots(bebopParam, ccIndex);
            // A missing start-slot entry leaves AnalysisStartSlotIdx at 0, so the marker slot is
            // shifted only by offsetInSlots.
            object val = bebopOutput["lteAnalysisStartSlotIdx"];
            int AnalysisStartSlotIdx = 0;
            if (val != null)
                AnalysisStartSlotIdx = (int)val;
            double fofdmNormFactor = (double)bebopOutput["fofdmNormFactor"];
            // In relative mode the factor is replaced by 1/f², e.g. 0.5 becomes 4.0.
            if (isIsUseRelPowerLevels)
                fofdmNormFactor = 1.0 / (fofdmNormFactor * fofdmNormFactor);

            IDataVector data = trace.DataVector;
            IState state = trace.DataState;
            ClearUnusedKeys(state);

            // _ccConfigInfos is indexed by ccIndex, the same index used for IsNBIoTCarriers and
            // for the parameter-set name above.
            var ccinfo = _ccConfigInfos[ccIndex];

            int sc_per_rb = ccinfo.NumSubcarriersPerRB;
            // Integer division, e.g. 600 occupied subcarriers at 12 per RB gives numRB = 50; any
            // leftover subcarriers are dropped.
            int numRB = ccinfo.SubcarrierOccupied / sc_per_rb;
            double arbStart = 0.0;
            double arbDelta = 0.0;
            // The bracket uses integer arithmetic: with 12 subcarriers per RB and 50 RBs it is
            // 12*49/2 = 294. At 15 kHz spacing the start therefore sits 4.41 MHz below CenterFreq.
            arbStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2);
            arbDelta = ccinfo.SubcarrierSpacing * sc_per_rb;
            // Per-tone layout gives one point per subcarrier, and numRB is reused as the tone
            // count. With 12 tones the start is CenterFreq − (12/2 − 1 + 0.5) × spacing =
            // CenterFreq − 5.5 × spacing.
            if (IsNBIoTCarriers[ccIndex])
            {
                int num_subcarriers = ccinfo.SubcarrierOccupied;
                arbStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * ((num_subcarriers) / 2 - 1);
                arbStart -= ccinfo.SubcarrierSpacing / 2.0;
                arbDelta = ccinfo.SubcarrierSpacing;
                numRB = ccinfo.SubcarrierOccupied;
            }

            // The slot-traces flag is set only for the per-RB layout and removed for the per-tone
            // layout, so a value left by an earlier update on the same state does not carry over.
            if (!IsNBIoTCarriers[ccIndex])
            {
                state["DemodLTERBSlotTraces"] = true;
            }
            else
                state.Remove("DemodLTERBSlotTraces");

            ArraySegmentEx<float> trcSegRaw1AsFloat = null;
            ArraySegmentEx<float> trcLtePowPerRB = null;
            if (IsNBIoTCarriers[ccIndex])
                trcLtePowPerRB = (ArraySegmentEx<float>)(bebopOutput["nbiotInbandEmissionsTestLimitPerToneLayer0V"]);
            else
                trcLtePowPerRB = (ArraySegmentEx<float>)(bebopOutput["lteInbandEmissionsTestLimitPerRBLayer0V"]);
            ArraySegmentEx<double> arbXValues = (ArraySegmentEx<double>)(bebopOutput["InbandEmissionsArbXV"]);

            // arbXValues is resized to the point count and overwritten in the second loop, then
            // copied into DemodArbXValuesForTraces.
            arbXValues.Resize(numRB);

            ArraySegmentEx<float> trcSegRBTypeAsFloat = null;

            if (IsNBIoTCarriers[ccIndex])
            {
                trcSegRBTypeAsFloat = (ArraySegmentEx<float>)bebopOutput["nbiotChanTypePerRBLayer0VInbandEmission"];
                trcSegRaw1AsFloat = (ArraySegmentEx<float>)(bebopOutput["nbiotInbandEmissionsPwrPerToneLayer0V"]);
            }
            else
            {
                trcSegRBTypeAsFloat = (ArraySegmentEx<float>)bebopOutput["lteChanTypePerRBLayer0VInbandEmission"];
                trcSegRaw1AsFloat = (ArraySegmentEx<float>)(bebopOutput["lteInbandEmissionsPwrPerRBLayer0V"]);
            }

            // Without power data the trace is cleared and no state arrays are allocated.
            if (null == trcSegRaw1AsFloat || trcSegRaw1AsFloat.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            state["TrcLedBits"] = 0x20;

            // One 32-bit real point per RB or tone; the DataRead call below fills exactly numRB
            // values.
            data.DataSet(VSATraceDataFormat.DataArray32r, numRB, false);
            // The arrays are slot-major with numRB entries per slot, e.g. 1000 entries over 50 RBs
            // gives 20 slots.
            int numSyms = trcSegRaw1AsFloat.Length / numRB;
            double[] limit_x = null;
            double[] limit_y = null;
            bool[] limit_con = null;
            float avg_chan_avg_power = 0.0f;
            double limit = (double)bebopOutput["InBandEmissionMargin"];

            int markerSlot = (int)bebopOutput["InBandEmissionSlot"];
            // The value −999 from the slot output is mapped to slot 0.
            if (markerSlot == -999)
                markerSlot = 0;
            int markerRb = (int)bebopOutput["InBandEmissionRB"];

            state["DisplayedSlot"] = markerSlot;
            // Converts the marker slot to a row index within the analysed range and clamps it to
            // [0, numSyms − 1]. For example, slot 7 with start 2 and offset 1 gives row 4, which
            // becomes 2 when only 3 rows exist.
            int symIdx = markerSlot - AnalysisStartSlotIdx - offsetInSlots;
            if (symIdx >= numSyms)
                symIdx = numSyms - 1;
            if (symIdx < 0)
                symIdx = 0;
            // Calculate boundary number
            int boundaryNum = 0;
            // This first pass sizes the limit arrays. boundaryNum counts RBs in the row that pass
            // the same test the second loop uses to emit limit points, so the arrays are filled
            // exactly. Every other RB overwrites avg_chan_avg_power, which ends as the power of
            // the last such RB in the row and serves as the reference for relative levels.
            for (int rbIdx = 0; rbIdx < numRB; rbIdx++)
            {
                if ((int)trcSegRBTypeAsFloat[symIdx * numRB + rbIdx] == 0xF)
                {
                    if (trcLtePowPerRB[symIdx * numRB + rbIdx] != 0.0)
                        boundaryNum++;
                }
                else
                    avg_chan_avg_power = trcSegRaw1AsFloat[symIdx * numRB + rbIdx];
            }

            // The state buffers are allocated before any pointer is taken, and their sizes match
            // the managed arrays copied into them later.
            state.ItemArrayDataSet("Lim1_X", VSATraceDataFormat.Double64r, boundaryNum);
            state.ItemArrayDataSet("Lim1_Y", VSATraceDataFormat.Double64r, boundaryNum);
            state.ItemArrayDataSet("Lim1_Connect", VSATraceDataFormat.Boolean16r, boundaryNum);
            state.ItemArrayDataSet("DemodArbXValuesForTraces", VSATraceDataFormat.Double64r, numRB);

            limit_x = new double[boundaryNum];
            limit_y = new double[boundaryNum];
            limit_con = new bool[boundaryNum];

            bool bContinue = false;
            int rb_index = 0, rb_index_y = 0, rb_index_z = 0;
            // This second pass copies row symIdx down to index rbIdx. The source index
            // symIdx*numRB+rbIdx is never below rbIdx and the loop runs upward, so no source entry
            // is overwritten before it is read. When symIdx is 0 the copy changes nothing.
            for (int rbIdx = 0; rbIdx < numRB; rbIdx++)
            {
                trcSegRaw1AsFloat[rbIdx] = trcSegRaw1AsFloat[symIdx * numRB + rbIdx];
                trcSegRBTypeAsFloat[rbIdx] = trcSegRBTypeAsFloat[symIdx * numRB + rbIdx];

                // A zero reference power skips normalisation instead of dividing by zero.
                if (isIsUseRelPowerLevels && avg_chan_avg_power != 0.0f)
                    trcSegRaw1AsFloat[rbIdx] /= avg_chan_avg_power;

                // The square root turns each RB's power into an amplitude, which is the value
                // plotted.
                trcSegRaw1AsFloat[rbIdx] = (float)Math.Sqrt((double)trcSegRaw1AsFloat[rbIdx]);
                // Uses the same grid as arbStart/arbDelta above: one subcarrier per step for
                // tones, sc_per_rb subcarriers per step for RBs.
                if (IsNBIoTCarriers[ccIndex])
                    arbXValues[rbIdx] = arbStart + ccinfo.SubcarrierSpacing * rbIdx;
                else
                    arbXValues[rbIdx] = arbStart + ccinfo.SubcarrierSpacing * sc_per_rb * rbIdx;

                // Limit lines
                if ((int)trcSegRBTypeAsFloat[rbIdx] != 0xF)
                    bContinue = false;
                else if (trcLtePowPerRB[symIdx * numRB + rbIdx] == 0.0)
                    bContinue = false;
                else
                {
                    // Each qualifying RB adds one limit point, and the three indexes advance
                    // together. The connect flag is false for the first point of a run because any
                    // non-qualifying RB reset bContinue, which breaks the limit line between runs.
                    limit_x[rb_index++] = arbXValues[rbIdx];
                    limit_y[rb_index_y] = trcLtePowPerRB[symIdx * numRB + rbIdx];
                    if (isIsUseRelPowerLevels && avg_chan_avg_power != 0.0f)
                        limit_y[rb_index_y] /= avg_chan_avg_power;
                    // The limit is stored in dB; in relative mode it was first divided by the same
                    // reference power as the trace.
                    limit_y[rb_index_y] = (float)(10.0 * Math.Log10(limit_y[rb_index_y]));

                    if (!isIsUseRelPowerLevels)
                    {
                        // Absolute mode subtracts 10·log10(2·impedance) and adds 30, e.g. at 50 Ω
                        // a net offset of −20 + 30 = +10 dB.
                        limit_y[rb_index_y] = (float)(limit_y[rb_index_y] - 10.0 * Math.Log10(2.0f * reference_impedance) + 30.0);
                    }

                    rb_index_y++;
                    limit_con[rb_index_z++] = bContinue;
                    bContinue = true;
                }
            }

            // In absolute mode each magnitude is multiplied by 2·fofdmNormFactor as it is written
            // to the trace; relative values pass through unchanged.
            Func<float, float> adjust_value_func = fIn =>
            {
                if (!isIsUseRelPowerLevels)
                {
                    return (float)(((float)fIn * 2.0f * fofdmNormFactor));
                }
                return fIn;
            };

            try
            {
                // The data vector's native buffer is used only inside this try, and
                // UnaccessPointer in finally releases it even when the copy throws.
                IntPtr dataPtr = new IntPtr(data.AccessPointer);
                DataRead(numRB, (float*)dataPtr.ToPointer(), trcSegRaw1AsFloat, adjust_value_func);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COMException with ErrorCode 1 is swallowed, leaving whatever was already
                // written. Any other code is rethrown with the same ErrorCode.
                if (ex.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
            }
            finally
            {
                data.UnaccessPointer();
            }

            // Type codes go into a 16-bit array of numRB entries, taken from the compacted first
            // row.
            state.ItemArrayDataSet("DemodOFDMSubcarType", VSATraceDataFormat.Short16r, numRB);
            try
            {
                IntPtr inPtr = new IntPtr(state.get_AccessPointer("DemodOFDMSubcarType"));
                DataRead(numRB, (short*)inPtr.ToPointer(), trcSegRBTypeAsFloat);

                IntPtr lim_x_Ptr = new IntPtr(state.get_AccessPointer("Lim1_X"));
                IntPtr lim_y_Ptr = new IntPtr(state.get_AccessPointer("Lim1_Y"));
                IntPtr lim_con_Ptr = new IntPtr(state.get_AccessPointer("Lim1_Connect"));
                IntPtr rbX_Ptr = new IntPtr(state.get_AccessPointer("DemodArbXValuesForTraces"));
                DataReadDouble(limit_x.Length, (double*)lim_x_Ptr.ToPointer(), limit_x);
                DataReadDouble(limit_y.Length, (double*)lim_y_Ptr.ToPointer(), limit_y);
                // Connect flags are written as 16-bit values, matching the Boolean16r allocation.
                DataRead(limit_con.Length, (short*)lim_con_Ptr.ToPointer(), limit_con);
                // arbXValues was resized to numRB above, so exactly numRB x positions are copied.
                DataReadDouble(numRB, (double*)rbX_Ptr.ToPointer(), arbXValues);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
            }
            finally
            {
                state.UnaccessPointer("DemodOFDMSubcarType");
                state.UnaccessPointer("Lim1_X");
                state.UnaccessPointer("Lim1_Y");
                state.UnaccessPointer("Lim1_Connect");
                state.UnaccessPointer("DemodArbXValuesForTraces");
                // Set inside finally, so limits are flagged for refresh even when a copy throws.
                state["UpdateLimitsReqd"] = true;
            }
        }

        /// <summary>
        /// Fills an RB power trace from the slot-by-RB power array. Spectrum traces get a plain
        /// copy. For the two "RB Power Time1" names the data is instead reordered through
        /// Shuffle2DDataRead with numSyms × numRB dimensions, and the axes are swapped.
        /// </summary>
        unsafe void UpdateRbPowerCore(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex, string traceName)
        {
            bool bNormalScale = false;
            bool isDownlink = IsDownlink(bebopParam);
            IDataDictionary lteDataDictionary = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;

            bool isIsUseRelPowerLevels = lteDataDictionary.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            IIntParameter dlCountParameter = lteDataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double timeScaleFactor = lteDataDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            float reference_impedance = (float)((IImpedanceParameter)dataDictionary["Impedance"]).Value;

            double symbolAdjust = 0;
            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, lteDataDictionary);
            double xSegmentStart = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out symbolAdjust);
            double fofdmNormFactor = (double)bebopOutput["fofdmNormFactor"];
            if (isIsUseRelPowerLevels)
                fofdmNormFactor = 1.0 / (fofdmNormFactor * fofdmNormFactor);

            IDataVector data = trace.DataVector;
            IState state = trace.DataState;

            var ccinfo = _ccConfigInfos[ccIndex];

            int sc_per_rb = ccinfo.NumSubcarriersPerRB;
            int numRB = ccinfo.SubcarrierOccupied / sc_per_rb;
            double xStart = 0.0;
            double xSegmentLen = 0.0;
            double xSegmentDelta = 0.0;
            // Single-RB per-tone carriers give spectrum names a zero segment delta. Other names
            // get 0.002 when the subcarrier spacing equals 3750.0, and 0.0005 otherwise.
            if (IsNBIoTCarriers[ccIndex] && numRB == 1)
            {
                if (String.Compare(traceName, "Layer RB Power Spectrum1") == 0 || String.Compare(traceName, "Demod RB Power Spectrum1") == 0)
                {
                    xStart = 0.0;
                    xSegmentLen = 0.0;
                    xSegmentDelta = 0.0;
                }
                else
                {
                    xStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing;
                    xSegmentLen = ccinfo.SubcarrierSpacing;
                    xSegmentDelta = (xSegmentLen == 3750.0) ? 0.002 : 0.0005;
                }
            }
            else
            {
                // In the general case the segment delta is 0.0005 divided by timeScaleFactor, e.g.
                // a factor of 2 gives 0.00025.
                xStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2 + 1);
                xSegmentLen = ccinfo.SubcarrierSpacing * (sc_per_rb + 1.0 / (numRB / 2));
                xSegmentDelta = 0.0005 / timeScaleFactor;
            }

            if (!isDownlink)
            {
                xStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2);
                xSegmentLen = ccinfo.SubcarrierSpacing * sc_per_rb;
            }

            state["XSegmentDelta"] = xSegmentDelta;
            // Spectrum traces get one segment per RB; time traces set XSegmentLen to the slot
            // count further down. These spectrum name checks are case-sensitive.
            if (String.Compare(traceName, "Layer RB Power Spectrum1") == 0 || String.Compare(traceName, "Demod RB Power Spectrum1") == 0)
                state["XSegmentLen"] = numRB;
            // Both offsets are three times the symbol adjustment returned by
            // GetMeasurementStartTime.
            state["XOffset"] = 3.0 * symbolAdjust;
            state["XSegmentOffset"] = 3.0 * symbolAdjust;
            state.Remove("DemodOFDMSubcarStrt");

            // Uplink PRACH analysis on a carrier without the per-tone layout replaces the segment
            // delta with the frame duration.
            if (!isDownlink && !IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
                state["XSegmentDelta"] = GetFrameDuration(dataDictionary, bebopParam, ccIndex);
            state["XSegmentStart"] = xSegmentStart;

            ArraySegmentEx<float> trcSegRBType = (ArraySegmentEx<float>)bebopOutput[IsNBIoTCarriers[ccIndex] ? "nbiotChanTypePerRBLayer0V" : "lteChanTypePerRBLayer0V"];
            ArraySegmentEx<float> trcSegMasked = (ArraySegmentEx<float>)bebopOutput[IsNBIoTCarriers[ccIndex] ? "nbiotPowerPerRbV" : "ltePwrPerRBLayer0V"];

            if (null == trcSegMasked || trcSegMasked.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            state["TrcLedBits"] = 0x20;

            // bNormalScale is false, so bindataints is 1 and the vector holds one point per array
            // entry.
            int bindataints = (bNormalScale ? 2 : 1);
            data.DataSet(VSATraceDataFormat.DataArray32r, trcSegMasked.Length / bindataints, bNormalScale);

            int numSyms = trcSegMasked.Length / numRB;
            // For time traces the primary and segment axes trade places. XDelta and XStart,
            // written during setup, become the segment keys, and the time-based segment values
            // become primary. The swap reads XDelta and XStart from state, so setup must have run
            // first. This comparison ignores case.
            if (String.Compare(traceName, "Layer RB Power Time1", true) == 0 || String.Compare(traceName, "Demod RB Power Time1", true) == 0)
            {
                state["XSegmentLen"] = numSyms;

                {
                    var temp = state["XSegmentDelta"];
                    state["XSegmentDelta"] = (double)state["XDelta"];
                    state["XDelta"] = (double)temp;
                }
                {
                    var temp = state["XSegmentStart"];
                    state["XSegmentStart"] = (double)state["XStart"];
                    state["XStart"] = (double)temp;
                }
            }

            // Both modes double the value. Relative mode also multiplies by the 1/f² computed
            // above, e.g. f = 0.5 gives an overall factor of 8.
            Func<float, float> adjust_value_func = fIn => { return isIsUseRelPowerLevels ? (float)(((float)fIn) * 2.0f * fofdmNormFactor) : (float)(((float)fIn) * 2.0f); };

            try
            {
                IntPtr dataPtr = new IntPtr(data.AccessPointer);
                if (String.Compare(traceName, "Layer RB Power Time1", true) == 0 || String.Compare(traceName, "Demod RB Power Time1", true) == 0)
                    Shuffle2DDataRead(trcSegMasked.Length, (float*)dataPtr.ToPointer(), trcSegMasked, numSyms, numRB, false, adjust_value_func);
                else
                    DataRead(trcSegMasked.Length, (float*)dataPtr.ToPointer(), trcSegMasked, adjust_value_func);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (ex.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
            }
            finally
            {
                data.UnaccessPointer();
            }

            // Type codes are copied twice, into DemodOFDMSubcarType and DataLabelIdxs, in the same
            // order as the data so labels line up with points. An empty type array leaves both
            // keys untouched.
            if (trcSegRBType.Length > 0)
            {
                state.ItemArrayDataSet("DemodOFDMSubcarType", VSATraceDataFormat.Short16r, trcSegRBType.Length);
                state.ItemArrayDataSet("DataLabelIdxs", VSATraceDataFormat.Short16r, trcSegRBType.Length);
                try
                {
                    IntPtr inPtr = new IntPtr(state.get_AccessPointer("DemodOFDMSubcarType"));
                    IntPtr lblPtr = new IntPtr(state.get_AccessPointer("DataLabelIdxs"));
                    if (String.Compare(traceName, "Layer RB Power Time1", true) == 0 || String.Compare(traceName, "Demod RB Power Time1", true) == 0)
                    {
                        Shuffle2DDataRead(trcSegRBType.Length, (short*)inPtr.ToPointer(), trcSegRBType, numSyms, numRB, false);
                        Shuffle2DDataRead(trcSegRBType.Length, (short*)lblPtr.ToPointer(), trcSegRBType, numSyms, numRB, false);
                    }
                    else
                    {
                        DataRead(trcSegRBType.Length, (short*)inPtr.ToPointer(), trcSegRBType);
                        DataRead(trcSegRBType.Length, (short*)lblPtr.ToPointer(), trcSegRBType);
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    if (ex.ErrorCode != 1)
                        throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
                }
                finally
                {
                    state.UnaccessPointer("DemodOFDMSubcarType");
                    state.UnaccessPointer("DataLabelIdxs");
                }
            }
        }

        /// <summary>
        /// Downlink spectrum setup; the name passed puts frequency on the primary axis.
        /// </summary>
        public void SetupDLRbErrorMagSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbErrorCore(trace, dataDictionary, bebopParam, ccIndex, "Layer RB Error Mag Spectrum1");
        }

        /// <summary>
        /// Writes axis, unit and display hints for an RB error-magnitude trace. Spectrum names put
        /// Hz on the primary axis and seconds on the segment axis. Other names reverse the domains
        /// but still write frequency values into XStart and XDelta, which UpdateRbErrorCore swaps
        /// for time traces.
        /// </summary>
        public void SetupRbErrorCore(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopParam, int ccIndex, string traceName)
        {
            var lteDataDictionary = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            bool isDownlink = IsDownlink(bebopParam);

            ComponentCarrierConfgInfo ccinfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            IDictionary nonBebopParams = _nonBebopParams[ccIndex];
            int num_subcarriers = ccinfo.SubcarrierOccupied;
            double xStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (num_subcarriers - 1) / 2.0;
            IState state = trace.DataState;

            // Removes any frequency-validity bounds left by a prior configuration.
            state.Remove("FreqValidMin");
            state.Remove("FreqValidMax");

            int sc_per_rb = ccinfo.NumSubcarriersPerRB;
            int numRB = ccinfo.SubcarrierOccupied / sc_per_rb;
            double xStart2 = 0.0;
            double xDelta = 0.0;
            // Downlink geometry starts one subcarrier below the lowest RB centre and widens the
            // step by 1/(numRB/2) subcarrier. With 50 RBs of 12 subcarriers at 15 kHz, XStart =
            // CenterFreq − 295 × 15 kHz and XDelta = 15 kHz × 12.04 = 180.6 kHz. Uplink uses the
            // plain RB grid: −294 × 15 kHz and 180 kHz.
            if (isDownlink)
            {
                if (IsNBIoTCarriers[ccIndex] && numRB == 1)
                {
                    // A single-RB per-tone carrier gives spectrum names zero start and delta;
                    // other names step by one subcarrier from CenterFreq − spacing.
                    if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
                    {
                        xStart2 = 0.0;
                        xDelta = 0.0;
                    }
                    else
                    {
                        xStart2 = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing;
                        xDelta = ccinfo.SubcarrierSpacing;
                    }
                }
                else
                {
                    xStart2 = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2 + 1);
                    xDelta = ccinfo.SubcarrierSpacing * (sc_per_rb + 1.0 / (numRB / 2));
                }
            }
            else
            {
                xStart2 = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2);
                xDelta = ccinfo.SubcarrierSpacing * sc_per_rb;
            }

            state["AliasedData"] = false;
            // Only spectrum names set ResBW, to one subcarrier spacing.
            if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
                state["ResBW"] = ccinfo.SubcarrierSpacing;

            state["XDelta"] = xDelta;
            if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
            {
                state["XDomain"] = 1;
                state["XUnit"] = "Hz";
            }
            else
            {
                state["XDomain"] = 2;
                state["XUnit"] = "Sec";
            }
            state["XStart"] = xStart2;
            state["XCenterHackDisable"] = true;
            if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
            {
                state["XSegmentUnit"] = "Sec";
                state["XSegmentDomain"] = 2;
            }
            else
            {
                state["XSegmentUnit"] = "Hz";
                state["XSegmentDomain"] = 1;
            }
            state["Avg2DType"] = 1;
            state.Remove("ZeroPadding");
            state["DemodAttrib"] = true;
            state["DemodOutPtsPerSym"] = 1L;
            state["DemodLTERBSlotTraces"] = true;

            bool isIsUseRelPowerLevels = lteDataDictionary.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            // Relative mode plots percent with a top hint of 5.0 and clears MeasData. Absolute
            // mode plots volts and sets no top hint here.
            if (isIsUseRelPowerLevels)
            {
                state["YUnit"] = "%";
                state["TraceHintYMax"] = 5.0;
                state["MeasData"] = false;
            }
            else
            {
                state["YUnit"] = "V";
            }

            state["TraceHintYMin"] = 0.0;
            state["TraceHintYCoord"] = 2;
            state["TraceHintYRefPos"] = 0.0;

            state.Remove("TraceHintYOnlySyms");

            // Marker labels are set up here with an empty trace name, whereas the update path
            // passes the real name.
            SetupMarkerLabel(lteDataDictionary, isDownlink, bebopParam, nonBebopParams, state, ccIndex, "");
        }

        /// <summary>
        /// Downlink spectrum update, paired with SetupDLRbErrorMagSpectrum1.
        /// </summary>
        public void UpdateDLRbErrorMagSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbErrorCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Layer RB Error Mag Spectrum1");
        }



        /// <summary>
        /// Fills an RB error trace from the slot-by-RB EVM array. Spectrum names copy the data
        /// directly with a percent-to-level conversion. The two "Time1" names reorder it through
        /// Shuffle2DDataRead and apply the same conversion. Any other name copies the raw values
        /// with a null adjuster.
        /// </summary>
        public unsafe void UpdateRbErrorCore(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, int ccIndex, string traceName)
        {
            bool bNormalScale = false;
            bool isDownlink = IsDownlink(bebopParam);
            float reference_impedance = (float)((IImpedanceParameter)dataDictionary["Impedance"]).Value;
            IDataDictionary lteDataDictionary = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
            IDictionary nonBebopParams = _nonBebopParams[ccIndex];

            bool isIsUseRelPowerLevels = lteDataDictionary.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            IIntParameter dlCountParameter = lteDataDictionary.SafeGet<IIntParameter>("DemodLTE_DL_Count");
            double timeScaleFactor = lteDataDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);

            double symbolAdjust = 0;
            bool isCpLengthNormal = DecideIfCpLengthNormal(bebopOutput, lteDataDictionary);
            double xSegmentStart = GetMeasurementStartTime(dataDictionary, isCpLengthNormal, ccIndex, bebopOutput, bebopParam, out symbolAdjust);

            IDataVector data = trace.DataVector;
            IState state = trace.DataState;

            ComponentCarrierConfgInfo ccinfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            int sc_per_rb = ccinfo.NumSubcarriersPerRB;
            int numRB = ccinfo.SubcarrierOccupied / sc_per_rb;
            double arbStart = 0.0;
            double arbDelta = 0.0;
            double xSegmentDelta = 0.0;
            // The geometry mirrors SetupRbErrorCore. The segment delta is 0.002 or 0.0005 for
            // non-spectrum names on single-RB per-tone carriers, depending on whether the spacing
            // is 3750.0, and 0.0005/timeScaleFactor otherwise.
            if (IsNBIoTCarriers[ccIndex] && numRB == 1)
            {
                if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
                {
                    arbStart = 0.0;
                    arbDelta = 0.0;
                    xSegmentDelta = 0.0;
                }
                else
                {
                    arbStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing;
                    arbDelta = ccinfo.SubcarrierSpacing;
                    xSegmentDelta = (arbDelta == 3750.0) ? 0.002 : 0.0005;
                }
            }
            else
            {
                arbStart = ccinfo.CenterFreq - ccinfo.SubcarrierSpacing * (sc_per_rb * (numRB - 1) / 2 + 1);
                arbDelta = ccinfo.SubcarrierSpacing * (sc_per_rb + 1.0 / (numRB / 2));
                xSegmentDelta = 0.0005 / timeScaleFactor;
            }

            state["XSegmentDelta"] = xSegmentDelta;
            if (String.Compare(traceName, "Layer RB Error Mag Spectrum1") == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1") == 0)
                state["XSegmentLen"] = numRB;
            state["XOffset"] = 3.0 * symbolAdjust;
            state["XSegmentOffset"] = 3.0 * symbolAdjust;

            // The same uplink PRACH override as in the RB power path.
            if (!isDownlink && !IsNBIoTCarriers[ccIndex] && isPrachAnalysis)
                state["XSegmentDelta"] = GetFrameDuration(dataDictionary, bebopParam, ccIndex);
            state["XSegmentStart"] = xSegmentStart;


            // This runs before the data check, so marker labels are refreshed even when the trace
            // is then cleared.
            SetupMarkerLabel(lteDataDictionary, isDownlink, bebopParam, nonBebopParams, state, ccIndex, traceName);

            ArraySegmentEx<float> trcSegEvmPerRB = (ArraySegmentEx<float>)bebopOutput[IsNBIoTCarriers[ccIndex] ? "nbiotEvmPerRbV" : "lteEvmPerRBLayer0V"];
            ArraySegmentEx<float> trcSegRBTypeAsFloat = (ArraySegmentEx<float>)bebopOutput[IsNBIoTCarriers[ccIndex] ? "nbiotChanTypePerRBLayer0V" : "lteChanTypePerRBLayer0V"];

            if (null == trcSegEvmPerRB || trcSegEvmPerRB.Length < 1)
            {
                ClearTrace(trace);
                return;
            }

            state["TrcLedBits"] = 0x20;

            int bindataints = (bNormalScale ? 2 : 1);
            data.DataSet(VSATraceDataFormat.DataArray32r, trcSegEvmPerRB.Length / bindataints, bNormalScale);

            // For example, 1000 EVM entries over 50 RBs gives 20 slots, which becomes the segment
            // count for time traces.
            int numSyms = trcSegEvmPerRB.Length / numRB;
            // The same axis swap as the RB power path, except that the state values are moved
            // without casting.
            if (String.Compare(traceName, "Layer RB Error Mag Time1", true) == 0 || String.Compare(traceName, "Demod RB Error Mag Time1", true) == 0) {
                state["XSegmentLen"] = numSyms;
                
                {
                    var temp = state["XSegmentDelta"];
                    state["XSegmentDelta"] = state["XDelta"];
                    state["XDelta"] = temp;
                }
                {
                    var temp = state["XSegmentStart"];
                    state["XSegmentStart"] = state["XStart"];
                    state["XStart"] = temp;
                }
            }

            // Relative mode forces a factor of 1 so values stay in percent. A zero factor in
            // absolute mode is also replaced by 1, so the conversion does not zero every point.
            double fofdmNormFactor = (double)bebopOutput["fofdmNormFactor"];  
            if (isIsUseRelPowerLevels)
               fofdmNormFactor = 1; 
            else if (Agilent.Vsa.Util.MathUtil.IsDoubleEqual(fofdmNormFactor, 0))
                fofdmNormFactor = 1;  

            // Absolute mode converts percent to level, e.g. 3 % with a factor of 0.2 gives 3 × 0.2
            // / 100 = 0.006.
            Func<float, float> adjust_from_percent_to_level_convert = fIn =>
                                                                       { 
                                                                           return isIsUseRelPowerLevels ? (float)(fIn) : (float)(((float)fIn) * fofdmNormFactor / 100);
                                                                       };
            
            try
            {
                IntPtr dataPtr = new IntPtr(data.AccessPointer);
                if (String.Compare(traceName, "Layer RB Error Mag Time1", true) == 0 || String.Compare(traceName, "Demod RB Error Mag Time1", true) == 0)
                    Shuffle2DDataRead(trcSegEvmPerRB.Length, (float*)dataPtr.ToPointer(), trcSegEvmPerRB, numSyms, numRB, false, adjust_from_percent_to_level_convert);
                else if (String.Compare(traceName, "Layer RB Error Mag Spectrum1", true) == 0 || String.Compare(traceName, "Demod RB Error Mag Spectrum1", true) == 0)
                    DataRead(trcSegEvmPerRB.Length, (float*)dataPtr.ToPointer(), trcSegEvmPerRB, adjust_from_percent_to_level_convert);
                else
                    DataRead(trcSegEvmPerRB.Length, (float*)dataPtr.ToPointer(), trcSegEvmPerRB, null);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // The same error-code filter as the other copies: code 1 is swallowed and any
                // other code is rethrown.
                if (ex.ErrorCode != 1)
                    throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
            }
            finally
            {
                data.UnaccessPointer();
            }

            // The labels mirror the data ordering, so time traces shuffle the type codes with the
            // same dimensions as the EVM values.
            if (trcSegRBTypeAsFloat.Length > 0)
            {
                state.ItemArrayDataSet("DemodOFDMSubcarType", VSATraceDataFormat.Short16r, trcSegRBTypeAsFloat.Length);
                state.ItemArrayDataSet("DataLabelIdxs", VSATraceDataFormat.Short16r, trcSegRBTypeAsFloat.Length);
                try
                {
                    IntPtr inPtr = new IntPtr(state.get_AccessPointer("DemodOFDMSubcarType"));
                    IntPtr dlInPtr = new IntPtr(state.get_AccessPointer("DataLabelIdxs"));
                    if (String.Compare(traceName, "Layer RB Error Mag Time1", true) == 0 || String.Compare(traceName, "Demod RB Error Mag Time1", true) == 0)
                    {
                        Shuffle2DDataRead(trcSegRBTypeAsFloat.Length, (short*)inPtr.ToPointer(), trcSegRBTypeAsFloat, numSyms, numRB, false);
                        Shuffle2DDataRead(trcSegRBTypeAsFloat.Length, (short*)dlInPtr.ToPointer(), trcSegRBTypeAsFloat, numSyms, numRB, false);
                    }
                    else
                    {
                        DataRead(trcSegRBTypeAsFloat.Length, (short*)inPtr.ToPointer(), trcSegRBTypeAsFloat);
                        DataRead(trcSegRBTypeAsFloat.Length, (short*)dlInPtr.ToPointer(), trcSegRBTypeAsFloat);
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    if (ex.ErrorCode != 1)
                        throw new System.Runtime.InteropServices.COMException("Error doing interop copy", ex.ErrorCode);
                }
                finally
                {
                    state.UnaccessPointer("DemodOFDMSubcarType");
                    state.UnaccessPointer("DataLabelIdxs");
                }
            }
        }

        /// <summary>
        /// Uplink spectrum setup using the "Demod" name, which SetupRbErrorCore treats the same as
        /// the "Layer" spectrum name.
        /// </summary>
        public void SetupULRbErrorMagSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbErrorCore(trace, dataDictionary, bebopParam, ccIndex, "Demod RB Error Mag Spectrum1");
        }

        /// <summary>
        /// Uplink spectrum update; UpdateRbErrorCore handles both spectrum names the same way.
        /// </summary>
        public void UpdateULRbErrorMagSpectrum1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbErrorCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Demod RB Error Mag Spectrum1");
        }

        /// <summary>
        /// Time variant: a name matching neither spectrum string puts seconds on the primary axis.
        /// </summary>
        public void SetupDLRbErrorMagTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            SetupRbErrorCore(trace, dataDictionary, bebopParam, ccIndex, "Layer RB Error Mag Time1");
        }

        /// <summary>
        /// Time variant: UpdateRbErrorCore swaps the primary and segment axes and reorders the data
        /// through Shuffle2DDataRead.
        /// </summary>
        public void UpdateDLRbErrorMagTime1(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            UpdateRbErrorCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, "Layer RB Error Mag Time1");
        }
    }

}
