/*
 * Builds the display state for carrier-aggregation summary traces: an OBW summary trace that
 * mirrors one carrier's OBW output state, a cross-carrier table of timing alignment error (TAE),
 * relative channel power and in-band emissions results, and the axis and limit settings for a
 * cross-carrier in-band emissions graph. The setup methods write row labels, units and index lists
 * into the trace state, and UpdateCrossCCSummary later writes values into the same row numbers, so
 * both must walk the carriers in the same order under the same conditions. ExtractCrossCCConfig,
 * called by both setup methods, stores a carrier-consistency flag, the non-allocated carrier index
 * and the reference carrier's start frequency in _crossCCConfig, which the update then reads.
 * UpdateObwTrace, SetupCrossCCSummary and UpdateCrossCCSummary each end by giving the trace a
 * one-point placeholder vector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Agilent.Common.AppConfig;
using Agilent.Common.Data;
using Agilent.Local.Common.RuntimeCheck;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Agilent.TMFramework.DataAnalysis.Datasets;
using AgtVsaDataLib;
using Keysight.SA.Data;
using Keysight.SA.Infra.Licensing.Interop;
using LteCommon;
using Agilent.SAPhysics.Interfaces;
using Keysight.SA.Measurements.Application.Resources.Interop;
using Keysight.SA.Measurements.HardwareEngine.Interop;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Agilent.Common.MemoryManager;


namespace BriroDor.Measurements.LteAdvEvm {
    #region helper functions for updating trace data
    public partial class TraceDataHelper {

        //-------------------------------------------------------
        // PURPOSE: Update the data and state for OBW Summary Trace
        //-------------------------------------------------------
        public void UpdateObwTrace(ITraceView trace,
            IDataDictionary dataDictionary,
            IDictionary bebopOutput,
            IDictionary bebopParam,
            IDictionary nonBebopParam,
            int ccIndex) {

            // Passed to DataSet at the end, so the placeholder vector is marked valid whether or
            // not the OBW state could be copied.
            const bool TRACE_IS_VALID = true;

            IDataVector dVector = trace.DataVector;
            IState dState = trace.DataState;  // This alias is easier to work with than trace.DataState[]

            // general states
            dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;

            // OBW Trace specific states

            // make a copy of the CC1 trace, and then patch values as needed
            bool obwSummaryValid = false;
            // tIndex receives the number parsed from the trace name; ccIndexX is 1-based and stays
            // 1 when the name carries no parsable number.
            int tIndex = -1;
            bool outputDataValid = false;
            int ccIndexX = 1;

            string name = trace.DataName;
            // Trace names are the OBW summary prefix followed by a carrier number, e.g. the prefix
            // plus "3" parses to 3, so trace 3's data name and ObwVisibleArray[2] are checked.
            // Names without the prefix leave outputDataValid false and take the warning branch
            // below.
            if (name.StartsWith(NameStringTrace.ObwSummaryTrace)) {
                string s = name.Substring(NameStringTrace.ObwSummaryTrace.Length);
                bool isOk = int.TryParse(s, out tIndex);
                if (isOk) {
                    ccIndexX = tIndex;
                }
                // Data name of the trace numbered ccIndexX; OBW output is only used when that
                // trace shows a spectrum.
                string tr1Name = dataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(BriroDor.Measurements.VSA.NameStringTrace.DataName, ccIndexX));
                if (tr1Name.Contains("Spectrum1") || tr1Name.Contains("Inst Spectrum1")) { // _strSpectrum1 in UpdateTraceState.cs
                    // ObwVisibleArray is indexed from 0, hence ccIndexX - 1.
                    obwSummaryValid = dataDictionary.SafeGetValue<bool>(BriroDor.Measurements.VSA.NameStringMeas.ObwVisibleArray[ccIndexX - 1]);
                    if (obwSummaryValid) {
                        outputDataValid = true;
                    }
                }
            }

            if (outputDataValid == true) {
                // get the traceview
                ITraceView traceView = trace.Parent[ccIndexX - 1];
                // Parent is indexed from 0, so carrier number ccIndexX maps to Parent[ccIndexX -
                // 1]; the output state of its OBW item is copied into this trace.
                IState tstate = traceView.Obw.get_OutputItem((short)UserItemIndex.outputState) as IState;
                // copy over from obw
                tstate.CopyTo(dState);
                // Set again after CopyTo so that any LED bits brought in by the copied state are
                // cleared.
                dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;
            } else {
                // The reason text names the carrier number that was checked, or 1 when the trace
                // name gave none.
                dState[NameStringState.TrcLedBits] = TraceLed.ledBitWarning;
                dState[NameStringState.TrcLedReason] = "ACP not enabled or not valid for Trace" + ccIndexX.ToString();
            }

            // Two floats with a count of xx.Length / 2 = 1 give the trace a one-point placeholder
            // vector; what the trace shows comes from the state written above.
            float[] xx = { 0, 0 };
            dVector.DataSet((short)AgtVsaDataLib.UserVectorType.Output, xx.Length / 2, TRACE_IS_VALID);
            dVector.DataCopy = xx;

        }


        //-------------------------------------------------------
        // PURPOSE: Update the data for summary setup
        //-------------------------------------------------------
        public void SetupCrossCCSummary(ITraceView trace,
            IDataDictionary dataDictionary,
            System.Collections.IDictionary[] bebopParams
            ) {

            // Carrier count and reference carrier come from the dictionary; bebopParams is indexed
            // by carrier, so refCC has to be below numComponentCarriers.
            int numComponentCarriers = dataDictionary.SafeGetValue<int>(NameStringMeas.NumCCsAtSetup);
            LteAdvComponentCarrier refCcEnumVal = (LteAdvComponentCarrier)dataDictionary.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.TddConfigRelativeToComponentCarrier).Value;
            int refCC = (int)refCcEnumVal;

            bool bTraceValid = true;

            IDataVector dVector = trace.DataVector;
            IState dState = trace.DataState;  // This alias is easier to work with than trace.DataState[]

            // general states
            dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;

            // ACPR Summary Trace specific states
            dState[NameStringState.DemodBitsPerSymbol] = 1;
            dState[NameStringState.DemodType] = BriroDor.Measurements.VSA.DemodulationType.dmResults;
            dState[NameStringState.PowerData] = false;
            dState[NameStringState.SummaryHasSymbols] = false;
            dState[NameStringState.SummaryRowsWide] = 12;
            dState[NameStringState.SummaryRowsNarrow] = 12;
            dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;

            // Runs before ExtractCrossCCConfig, which reads the reference carrier's entry from
            // _ccConfigInfos to find its start frequency.
            ExtractCarrierInfo(dataDictionary, bebopParams[refCC], refCC);

            bool isNonAllocatedCarrierExist;
            int nonAllocatedCarrierIdx;
            // isNonAllocatedCarrierExist receives ExtractCrossCCConfig's consistency flag (same
            // centre frequency and measurement interval on all carriers), and
            // nonAllocatedCarrierIdx the last non-allocated carrier, or -1 when there is none.
            ExtractCrossCCConfig(bebopParams, numComponentCarriers, refCC, out isNonAllocatedCarrierExist, out nonAllocatedCarrierIdx);

            // Cross-CC In-band Emissions defines four metrics (TAE, Channel power, In-band emissions result, margin), and one of these is default: Result from bebopOutputs.
            // define support of the rest three metrics here.
            int summarySize = (numComponentCarriers - 1) * 2 + 4;
            // The default size counts n-1 TAE rows, n-1 channel power rows and the four
            // TAE(max)/TAE(min) rows, e.g. 3 carriers give 2*2+4 = 8. When a non-allocated carrier
            // exists and the carriers are consistent, the four In-band Emissions rows take the
            // place of the max/min rows and only allocated non-reference carriers are counted: 3
            // carriers with refCC 0 and CC2 non-allocated give 1*2+4 = 6.
            if ((true == isNonAllocatedCarrierExist) && (0 <= nonAllocatedCarrierIdx)) {
                summarySize = Enumerable.Range(0, numComponentCarriers).Count(k => (k != refCC) && (false == (bool)bebopParams[k][NameStringBP.SummaryParam.lteNonAllocatedCarrier])) * 2 + 4;
            }

            // summaryIdxs lists the row numbers that carry result values; header rows take a row
            // number but are left out of this list and of the name and unit lists.
            short[] summaryIdxs = new short[summarySize];
            int resIdx = 0;
            // Suppresses the comma before the first TAE name so vNameOfEmcVal and vUnitOfEmcVal
            // stay comma-separated lists aligned with summaryIdxs.
            bool isFirstTaeCc = true;

            int siIdx = 0;
            // Row numbers start at 1, and each idx++ inside a SubKey hands out the next one;
            // UpdateCrossCCSummary writes its values in the same sequence.
            int idx = 1;
            string vNameOfEmcVal = "";
            string vUnitOfEmcVal = "";
            // Header row of the TAE block, naming the reference carrier.
            dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 string.Format("TAE relative to CC{0},,0,8,2", refCC);
            siIdx++;
            string stvNameOfEmcVal = null;
            for (int k = 0; k < numComponentCarriers; k++) {
                // One TAE row for each allocated carrier other than the reference, named e.g.
                // TAECC2wrtCC0 for CC2 measured against reference CC0.
                if ((k != refCC) && (false == (((bool)bebopParams[k][NameStringBP.SummaryParam.lteNonAllocatedCarrier])))) {
                    stvNameOfEmcVal = string.Format("TAECC{0}wrtCC{1}", k, refCC);
                    if (false == isFirstTaeCc) {
                        vNameOfEmcVal += ",";
                        vUnitOfEmcVal += ",";
                    }
                    isFirstTaeCc = false;
                    vNameOfEmcVal += stvNameOfEmcVal;
                    vUnitOfEmcVal += @"sec";

                    summaryIdxs[resIdx++] = (short)(idx);
                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 string.Format(" - CC{0} :,sec,0,8,1", k);
                    siIdx++;
                }
            }

            // The TAE(max) and TAE(min) rows, each a value followed by a 'between' row for the
            // carrier pair, exist only when every carrier is allocated.
            if (0 > nonAllocatedCarrierIdx) {
                // TAE(max)
                vNameOfEmcVal += ",MaxTAE";
                vUnitOfEmcVal += @",sec";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "TAE(max) ,sec,0,7,1";
                siIdx++;

                vNameOfEmcVal += ",MaxTAECCs";
                vUnitOfEmcVal += @",";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "between ,,0,15,2";
                siIdx++;

                vNameOfEmcVal += ",MinTAE";
                vUnitOfEmcVal += @",sec";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "TAE(min) ,sec,0,7,1";
                siIdx++;

                vNameOfEmcVal += ",MinTAECCs";
                vUnitOfEmcVal += @",";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "between ,,0,15,2";
                siIdx++;
            }
            //---- Channel Power

            string headerStr = "\u0007\u0010";
            // Channel power header row; like the TAE header it takes a row number without a
            // summaryIdxs entry.
            stvNameOfEmcVal = headerStr + string.Format(" Channel Power relative to CC{0},,0,8,2", refCC);
            dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 stvNameOfEmcVal;
            siIdx++;

            for (int k = 0; k < numComponentCarriers; k++) {
                if ((k != refCC) && (false == (((bool)bebopParams[k][NameStringBP.SummaryParam.lteNonAllocatedCarrier])))) {
                    stvNameOfEmcVal = string.Format("ChannelPowerCC{0}wrtCC{1}", k, refCC);

                    // Each channel power name and unit is appended after a comma, following the
                    // TAE entries in the same lists.
                    vNameOfEmcVal += ",";
                    vUnitOfEmcVal += @",";
                    vNameOfEmcVal += stvNameOfEmcVal;
                    vUnitOfEmcVal += @"dB";

                    summaryIdxs[resIdx++] = (short)(idx);
                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
                    string.Format(" - CC{0} :,dB,0,8,2", k);
                    siIdx++;
                }
            }

            // Same condition as the summarySize branch, so these four rows fill the four slots
            // reserved there; UpdateCrossCCSummary later rewrites their attribute text with pass-
            // or fail-specific variants.
            if ((true == isNonAllocatedCarrierExist) && (0 <= nonAllocatedCarrierIdx)) {
                // In-band Emissions Result
                vNameOfEmcVal += ",InBandEmissionsResult";
                vNameOfEmcVal += ",InBandEmissionsMargin";
                vNameOfEmcVal += ",InBandEmissionsMarginLocationSlot";
                vNameOfEmcVal += ",InBandEmissionsMarginLocationRB";

                vUnitOfEmcVal += @",";
                vUnitOfEmcVal += @",dB";
                vUnitOfEmcVal += @",";
                vUnitOfEmcVal += @",";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "\u0007\u0008Cross-carrier In-band Emissions Result,,0,7,1";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "  - In-band Emissions Margin,dB,0,0,1";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "Margin at,at Slot,0,10,2";

                summaryIdxs[resIdx++] = (short)(idx);
                dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx++)] =
 "Margin at,RB,0,3,2";
            }

            // Entry i of the index, name and unit lists describes the same row, so the three are
            // written together.
            dState[NameStringState.SummaryValueIdxs] = summaryIdxs;
            dState[NameStringState.SummaryValueNames] = vNameOfEmcVal;
            dState[NameStringState.SummaryValueUnits] = vUnitOfEmcVal;
            dState[NameStringState.XDelta] = 0.000001; // sec
            dState[NameStringState.XDomain] = 2;
            dState[NameStringState.XStart] = 0.0;
            dState[NameStringState.XUnit] = "Sec";
            dState[NameStringState.YUnit] = "V"; // sec. measured unit is sec.

            // One-point placeholder vector; the summary table is carried by the state keys above.
            float[] xx = { 0, 0 };
            dVector.DataSet((short)AgtVsaDataLib.UserVectorType.Output, xx.Length / 2, bTraceValid);
            dVector.DataCopy = xx;
        }

        /// <summary>
        /// Compares every carrier with CC0, finds the non-allocated carrier and computes the
        /// reference carrier's lowest allocated frequency, storing all three in _crossCCConfig.
        /// bTraceValid comes out false when any carrier's centre frequency or measurement interval
        /// in slots differs from CC0's.
        /// </summary>
        private void ExtractCrossCCConfig(IDictionary[] bebopParams,
int numComponentCarriers,
int refCCIndex,
out bool bTraceValid,
out int nNonAllocatedCarrierIdx) {
            // Check that center frequency and measurement
            // interval settings are identical for all CCs
            double nCarrierFreqCenter = (double)bebopParams[0][NameStringBP.SummaryParam.lteCarrierFreqCenter];
            int nMeasIntInSlots = (int)bebopParams[0][NameStringBP.SummaryParam.lteMeasIntInSlots];
            // A carrier counts as allocated when its lteNonAllocatedCarrier flag is false.
            bool bAllocated = (false == (bool)bebopParams[0][NameStringBP.SummaryParam.lteNonAllocatedCarrier]);

            bTraceValid = true;
            // -1 stands for every carrier being allocated.
            nNonAllocatedCarrierIdx = -1;

            if (false == bAllocated) {
                nNonAllocatedCarrierIdx = 0;
            }

            // Starts at 1 because CC0 is the baseline; each later non-allocated carrier overwrites
            // the index, so with CC1 and CC3 non-allocated it ends at 3.
            for (int ii = 1; ii < numComponentCarriers; ii++) {
                if ((nCarrierFreqCenter != (double)bebopParams[ii][NameStringBP.SummaryParam.lteCarrierFreqCenter]) ||
                    (nMeasIntInSlots != (int)bebopParams[ii][NameStringBP.SummaryParam.lteMeasIntInSlots])) {
                    bTraceValid = false;
                }

                bAllocated = (false == (bool)bebopParams[ii][NameStringBP.SummaryParam.lteNonAllocatedCarrier]);
                if (false == bAllocated) {
                    nNonAllocatedCarrierIdx = ii;
                }
            }

            #region find start rb freq of Ref CC
            ComponentCarrierConfgInfo refCcConfig = _ccConfigInfos[refCCIndex];

            int nSubAllocated = refCcConfig.SubcarrierOccupied;
            double nSubSpacing = refCcConfig.SubcarrierSpacing;
            // Subcarriers per 180 kHz resource block; the spacing is cast to int before integer
            // division, e.g. 15000 Hz gives 12.
            int nOneRb = 180000 / (int)nSubSpacing; // 12
            // Whole RBs in the occupied subcarriers, e.g. 1200 / 12 = 100; integer division drops
            // any remainder.
            int nRBW = nSubAllocated / nOneRb;

            double nRefCarrirefFreq = (double)bebopParams[refCCIndex][NameStringBP.SummaryParam.lteCarrierFreqCenter];

            double nRefCarrierOffset = (double)bebopParams[refCCIndex][NameStringBP.SummaryParam.lteCarrierFreqOffset];

            // Lowest allocated frequency of the reference carrier: centre plus offset minus half
            // the RB span, e.g. 15000 * (12 * 100 / 2.0) = 9 MHz below the shifted centre.
            double nStarsOfAllocatedRbRef = nRefCarrirefFreq + nRefCarrierOffset - nSubSpacing * (nOneRb * nRBW / 2.0);

            // UpdateCrossCCSummary reads these fields instead of recomputing them, so a setup call
            // has to run before it.
            _crossCCConfig.IsInbandEmissionForCAValid = bTraceValid;
            _crossCCConfig.NonAllocatedCCIndex = nNonAllocatedCarrierIdx;
            _crossCCConfig.StartFreqOfRefCC = nStarsOfAllocatedRbRef;
            #endregion
        }

        /// <summary>
        /// Fills the values of the rows laid out by SetupCrossCCSummary, advancing idx under the
        /// same carrier conditions so each value lands on its labelled row. It relies on
        /// _crossCCConfig from an earlier ExtractCrossCCConfig call and on bebopOutputs and
        /// bebopParams being indexed by carrier.
        /// </summary>
        public void UpdateCrossCCSummary(ITraceView trace,
                    IDataDictionary dataDictionary,
                    System.Collections.IDictionary[] bebopParams,
                    List<Hashtable> bebopOutputs
                    ) {
            int numComponentCarriers = dataDictionary.SafeGetValue<int>(NameStringMeas.NumCCsAtSetup);
            LteAdvComponentCarrier refCcEnumVal = (LteAdvComponentCarrier)dataDictionary.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.TddConfigRelativeToComponentCarrier).Value;

            // Parameter set of the reference carrier, passed to DecideIfCpLengthNormal below.
            IDataDictionary refParams = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[(int)refCcEnumVal]] as IDataDictionary;
            int refCC = (int)refCcEnumVal;

            const bool TRACE_IS_VALID = true;

            IDataVector dVector = trace.DataVector;
            IState dState = trace.DataState;  // This alias is easier to work with than trace.DataState[]

            // general states
            dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;

            // start slot counting from 1
            int idx = 1;

            // prepare Idx for each result value
            double[] muxedStartOffset = new double[numComponentCarriers];   // muxed without re-adjusting with 	lteMeasOffsetInSlots and OffsetIdx
            double[] muxedChPower = new double[numComponentCarriers];

            // One slot is 0.5 ms. The normal-CP symbol times work out to 0.0005 * 552 / 3840 ≈
            // 71.875 µs for the first symbol and 0.0005 * 548 / 3840 ≈ 71.354 µs for each later
            // one.
            double ts_slot = 0.0005;    // TS slot length = 500 us
            double cpN_start = ts_slot * 552 / 3840;  // normal start CP length is 553 for symbol 1 and 0, and 547 for others
            double cpN = ts_slot * 548 / 3840;  // normal CP length is 553 for symbol 1 and 0, and 547 for others

            Hashtable refBebopOutput = bebopOutputs[refCC];
            IDictionary refBebopParam = bebopParams[refCC];

            // Both come from the last ExtractCrossCCConfig run: the carrier-consistency flag and
            // the non-allocated carrier index, -1 when there is none.
            bool bIbeValid = _crossCCConfig.IsInbandEmissionForCAValid;
            int nonAllocatedCarrierIdx = _crossCCConfig.NonAllocatedCCIndex;

            int refLteMeasOffsetInSlots = (int)refBebopParam[NameStringBP.SummaryParam.lteMeasOffsetInSlots];
            int refLteMeasOffsetInSymbols = (int)refBebopParam[NameStringBP.SummaryParam.lteMeasOffsetInSymbols];
            object refLteAnalysisStartSlotIdx = refBebopOutput[NameStringBP.SummaryValue.lteAnalysisStartSlotIdx];

            // A missing analysis start slot in the output is treated as slot 0.
            int refLteAnalysisStartSlotIdx_val = 0;
            if (refLteAnalysisStartSlotIdx != null) {
                refLteAnalysisStartSlotIdx_val = (int)refLteAnalysisStartSlotIdx;
            }

            // Extended CP replaces both symbol times with 500 µs / 6.
            bool isCpNormal = DecideIfCpLengthNormal(refBebopOutput, refParams);
            if (false == isCpNormal) {
                cpN_start = ts_slot / 6;    // 500 us/ 6 = 83.33us per symbol
                cpN = ts_slot / 6;
            }


            // For each carrier, subtracts the time of the analysis start slot, the measurement
            // offset in slots and the measurement offset in symbols from the pre-demodulation
            // start time, so the carriers' start times can be differenced below.
            for (int k = 0; k < numComponentCarriers; k++) {
                Hashtable evmBebopOutput = bebopOutputs[k];
                IDictionary evmBebopParam = bebopParams[k];
                IDataDictionary evmParams = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[k]] as IDataDictionary;

                // Reset to normal-CP values on every pass because the previous carrier may have
                // switched them to extended-CP values.
                cpN_start = ts_slot * 552 / 3840;  // normal start CP length is 553 for symbol 1 and 0, and 547 for others
                cpN = ts_slot * 548 / 3840;  // normal CP length is 553 for symbol 1 and 0, and 547 for others
                object lteAnalysisStartSlotIdx = evmBebopOutput[NameStringBP.SummaryValue.lteAnalysisStartSlotIdx];
                int lteAnalysisStartSlotIdx_val = 0;
                if (lteAnalysisStartSlotIdx != null) {
                    lteAnalysisStartSlotIdx_val = (int)lteAnalysisStartSlotIdx;
                }

                isCpNormal = DecideIfCpLengthNormal(evmBebopOutput, evmParams);
                if (false == isCpNormal) {
                    cpN_start = ts_slot / 6;    // 500 us/ 6 = 83.33us per symbol
                    cpN = ts_slot / 6;
                }

                // The offset helpers take refCC as well as this carrier's parameters.
                int lteMeasOffsetInSlots = MeasureOffsetInSlots(evmBebopParam, refCC);
                int lteMeasOffsetInSymbols = MeasureOffsetInSymbols(evmBebopParam, refCC);

                muxedStartOffset[k] = (double)evmBebopOutput[NameStringBP.SummaryValue.fofdmPreDemodStart];
                // Worked example with normal CP: analysis start slot 2 and an offset of 1 slot and
                // 3 symbols subtract 3 * 0.5 ms + 71.875 µs + 2 * 71.354 µs ≈ 1.7146 ms. A NaN
                // start is left as NaN so its TAE row shows ---.
                if (false == double.IsNaN(muxedStartOffset[k])) {
                    muxedStartOffset[k] = muxedStartOffset[k] - (lteAnalysisStartSlotIdx_val + lteMeasOffsetInSlots) * ts_slot;
                    muxedStartOffset[k] = muxedStartOffset[k] - ((lteMeasOffsetInSymbols > 0 ? cpN_start + (lteMeasOffsetInSymbols - 1) * cpN : 0));
                }

                // Channel power is kept as read, NaN included, and differenced against the
                // reference carrier below.
                muxedChPower[k] = (double)evmBebopOutput[NameStringBP.SummaryValue.ltePowerInTimeDomain];
            }

            double refMuxedStartOffser = muxedStartOffset[refCC];
            double refMuxedChPower = muxedChPower[refCC];

            //---- TAE
            dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 " ";

            // TAE of each carrier relative to the reference; the blank value written just above
            // fills the TAE header row.
            double vDeltaAllocatedInSec = 0;
            for (int k = 0; k < numComponentCarriers; k++) {
                // Same condition as the setup's TAE rows, so only allocated carriers other than
                // the reference get a value.
                if ((k != refCC) && (false == (((bool)bebopParams[k][NameStringBP.SummaryParam.lteNonAllocatedCarrier])))) {
                    if (false == double.IsNaN(muxedStartOffset[k])) {
                        vDeltaAllocatedInSec = (double)muxedStartOffset[k] - refMuxedStartOffser;
                        // A difference beyond half of 10 ms is folded back by one 10 ms step, e.g.
                        // +9.9 ms becomes -0.1 ms.
                        if (Math.Abs(vDeltaAllocatedInSec) > 0.005) // half of 10 ms 
                        {
                            vDeltaAllocatedInSec -= Math.Sign(vDeltaAllocatedInSec) * 0.01; // remove slot 10 ms
                        }
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                        vDeltaAllocatedInSec;
                    }
                    else {
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                        @"---";
                    }
                }
            }

            //---- TAE(max)
            string CcIdMax = null;
            string CcIdMin = null;
            // Min starts at 1 s as a sentinel that a real difference falls below; max starts at 0.
            double vMinAbsDeltaAllocatedInSec = 1;
            double vMaxAbsDeltaAllocatedInSec = 0;
            if (nonAllocatedCarrierIdx < 0) {
                // Checks every unordered pair of carriers, the reference included, skipping pairs
                // with a NaN start; the pair label lists the higher carrier first, e.g. "CC2 and
                // CC0".
                for (int k = 0; k < numComponentCarriers; k++) {
                    for (int m = k + 1; m < numComponentCarriers; m++) {
                        if ((false == double.IsNaN(muxedStartOffset[m])) && (false == double.IsNaN(muxedStartOffset[k]))) {
                            vDeltaAllocatedInSec = muxedStartOffset[m] - muxedStartOffset[k];
                            if (Math.Abs(vDeltaAllocatedInSec) > 0.005) // half of 10 ms 
                            {
                                vDeltaAllocatedInSec -= Math.Sign(vDeltaAllocatedInSec) * 0.01; // remove slot 10 ms
                            }
                            if (Math.Abs(vDeltaAllocatedInSec) > vMaxAbsDeltaAllocatedInSec) {
                                vMaxAbsDeltaAllocatedInSec = Math.Abs(vDeltaAllocatedInSec);
                                CcIdMax = string.Format("CC{0} and CC{1}", m, k);
                            }
                            if (Math.Abs(vDeltaAllocatedInSec) < vMinAbsDeltaAllocatedInSec) {
                                vMinAbsDeltaAllocatedInSec = Math.Abs(vDeltaAllocatedInSec);
                                CcIdMin = string.Format("CC{0} and CC{1}", m, k);
                            }
                        }
                    }
                }

                // A max still at 0 means no pair gave a nonzero difference; --- is shown with the
                // first and last carrier as the pair label.
                if (vMaxAbsDeltaAllocatedInSec == 0) {
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    @"---";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    string.Format("CC{0} and CC{1}", 0, numComponentCarriers - 1);
                }
                else {
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    vMaxAbsDeltaAllocatedInSec;
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    CcIdMax;
                }

                // 0 or the untouched sentinel 1 shows --- for TAE(min); the pair label row is
                // written either way and stays null when no pair had two valid starts.
                if ((vMinAbsDeltaAllocatedInSec == 0) || (vMinAbsDeltaAllocatedInSec == 1)) {
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    @"---";
                }
                else {
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                    vMinAbsDeltaAllocatedInSec;
                }

                dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                CcIdMin;
            }

            //---- Channel Power
            dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
            " ";

            // Channel power rows follow the same carrier condition as setup; the plain difference
            // is written into rows that setup labels in dB, and a NaN on either side shows ---.
            for (int k = 0; k < numComponentCarriers; k++) {
                if ((k != refCC) && (false == (((bool)bebopParams[k][NameStringBP.SummaryParam.lteNonAllocatedCarrier])))) {
                    if (double.IsNaN(muxedChPower[k]) || double.IsNaN(muxedChPower[refCC])) {
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                        @"---";
                    }
                    else {
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
                        @muxedChPower[k] - refMuxedChPower;
                    }
                }
            }

            //---- In-band emissions
            if ((true == bIbeValid) && (nonAllocatedCarrierIdx >= 0)) {
                // Runs under the same condition as the setup's In-band Emissions rows; every
                // result is read from the non-allocated carrier's output, and a pass/fail code of
                // 0 means pass.
                var nonAllocatedCarrierResult = (int)bebopOutputs[nonAllocatedCarrierIdx][NameStringBP.SummaryValue.InBandEmissionPassFailForCA];
                var bIsIbePass = (nonAllocatedCarrierResult == 0);
                var vIbeMarg = (double)bebopOutputs[nonAllocatedCarrierIdx][NameStringBP.SummaryValue.InBandEmissionMarginForCA];
                var vIbeRB = (int)bebopOutputs[nonAllocatedCarrierIdx][NameStringBP.SummaryValue.InBandEmissionRBForCA];
                var vIbeSlot = (int)bebopOutputs[nonAllocatedCarrierIdx][NameStringBP.SummaryValue.InBandEmissionSlotForCA];
                ArraySegmentEx<float> vIbeFreqs = (ArraySegmentEx<float>)bebopOutputs[nonAllocatedCarrierIdx][NameStringBP.SummaryValue.lteInbandEmissionsForCAFreqPerRBV];

                if (bIsIbePass == true) {
                    // The setup's attribute text for these rows is overwritten with a
                    // pass-specific variant; the attribute write uses idx without advancing it, so
                    // the value on the next line lands on the same row.
                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "\u0007\u0008In-band Emissions Result,,0,7,6,1";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 "PASS";

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "  - Narrowest pass margin,dB,0,0,6,1";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 vIbeMarg;

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "Margin at,at Slot,0,10,6,2";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 vIbeSlot;

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "Margin at,RB,0,3,6,2";

                    // RB location relative to the reference carrier: the RB's frequency minus
                    // StartFreqOfRefCC, divided by 180 kHz, e.g. 9 MHz above the start gives RB
                    // 50. Without a frequency vector the RB row gets no value and idx is not
                    // advanced.
                    if (vIbeFreqs != null) {
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 ((double)vIbeFreqs[vIbeRB] - _crossCCConfig.StartFreqOfRefCC) / 180000.0;
                    }
                }
                else {
                    // The fail branch mirrors the pass branch with fail-specific attribute text
                    // and labels.
                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "\u0007\u0008In-band Emissions Result,,0,7,10,1";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 "FAIL";

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "  - Widest fail margin,dB,0,0,10,1";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 vIbeMarg;

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "Margin at,at Slot,0,10,10,2";
                    dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 vIbeSlot;

                    dState[dState.SubKey(NameStringState.SummaryValueAttrib, NameStringState.Idx, idx)] =
 "Margin at,RB,0,3,10,2";

                    if (vIbeFreqs != null) {
                        dState[dState.SubKey(NameStringState.SummaryValue, NameStringState.Idx, idx++)] =
 ((double)vIbeFreqs[vIbeRB] - _crossCCConfig.StartFreqOfRefCC) / 180000.0;
                    }
                }
            }

            // Same one-point placeholder vector as the other summary traces.
            float[] xx = { 0, 0 };
            dVector.DataSet((short)AgtVsaDataLib.UserVectorType.Output, xx.Length / 2, TRACE_IS_VALID);
            dVector.DataCopy = xx;
        }


        //-------------------------------------------------------
        // PURPOSE: Update the data for In-band Emissions Setup
        //-------------------------------------------------------
        public void SetupCrossCCInbandEmissions(ITraceView trace,
            IDataDictionary dataDictionary,
            IDictionary[] bebopParams
            ) {
            // Prepares a frequency-domain graph with one point per resource block, starting at the
            // reference carrier's frequency, with a single upper limit line.
            int numComponentCarriers = dataDictionary.SafeGetValue<int>(NameStringMeas.NumCCsAtSetup);
            LteAdvComponentCarrier refCcEnumVal = (LteAdvComponentCarrier)dataDictionary.SafeGet<IEnumParameter>(LteAdvEvmNameStrings.TddConfigRelativeToComponentCarrier).Value;
            int refCC = (int)refCcEnumVal;

            IDataVector dVector = trace.DataVector;
            IState dState = trace.DataState;  // This alias is easier to work with than trace.DataState[]

            // general states
            dState[NameStringState.TrcLedBits] = TraceLed.ledBitOff;
            bool bIsDownlink = IsDownlink(bebopParams[refCC]);

            IDataDictionary refParams = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[refCC]);
            // Relative power levels change the Y unit, the Y range hint and the limit's Y
            // reference below.
            bool DemodRelPowerLvls = ((IParameter<bool>)refParams.SafeGet<IBooleanParameter>(NameStringDict.DemodLTEUseRelPowerLvls)).Value;
            bool bTraceValid;
            int nNonAllocatedCarrierIdx;
            // Returns the reference carrier's configuration used for the RB width and start
            // frequency; ExtractCrossCCConfig then refreshes _crossCCConfig for
            // UpdateCrossCCSummary.
            ComponentCarrierConfgInfo refCcConFig = ExtractCarrierInfo(dataDictionary, bebopParams[refCC], refCC);
            ExtractCrossCCConfig(bebopParams, numComponentCarriers, refCC, out bTraceValid, out nNonAllocatedCarrierIdx);

            // DemodLTEHMinMaxMeasSubcarriers, DemodOFDMSubcarStrt are set in EvmDemodProcessor.Analyze()
            dState.Remove(NameStringState.FreqValidMin);
            dState.Remove(NameStringState.FreqValidMax);

            int nScInRb = LteUtilities.SubcarPerResourceBlock;	// RB: 12
            bool bIsPrach = IsPrachAnalysis(bebopParams[refCC], refCC);
            if (bIsPrach == true) {
                // PRACH has its own subcarrier spacing, so subcarriers per RB come from 180 kHz /
                // spacing, e.g. 7.5 kHz gives 24.
                nScInRb = (int)(180000.0 / refCcConFig.SubcarrierSpacing);   // for PRACH formats 4.
            }

            int nRBW = refCcConFig.SubcarrierOccupied / nScInRb;

            double nRefCarrirefFreq = refCcConFig.RefFreq;
            double nSubSpacing = refCcConFig.SubcarrierSpacing;
            // Width of one RB: with the default 12 subcarriers at 15 kHz this is 180 kHz, used as
            // both the resolution bandwidth and the X step.
            double nMeasBandWidth = nSubSpacing * nScInRb;

            // clear demod states
            dState.Remove(DemodParams.DemodOFDMSubcarStrt);

            // the data is not aliased due to Reverse trace
            dState[NameStringState.AliasedData] = false;


            // OFDM Reference States
            dState[NameStringState.ResBW] = nMeasBandWidth;

            // States for Graphs

            dState[NameStringState.XDelta] = nMeasBandWidth;
            dState[NameStringState.XDomain] = 1;
            dState[NameStringState.XUnit] = "Hz";

            // The X axis starts at the reference carrier's RefFreq.
            dState[NameStringState.XStart] = nRefCarrirefFreq;
            dState[NameStringState.XCenterHackDisable] = true;


            // This insures all the bins are updated during AVG2d
            dState[NameStringState.DemodAttrib] = true;
            dState[NameStringState.Avg2DType] = Avg2DType.Blanking;

            dState.Remove(NameStringState.ZeroPadding);

            // limits which are supported only for the In-band Emissions trace
            dState[NameStringState.DemodLTERBSlotTraces] = true;   // enable multiple RB Slot traces processing in ProcessDemodulator()

            // set limit states
            if (DemodRelPowerLvls == true) {
                // Relative levels carry no unit, and the Y range hint is capped at 100.
                dState[NameStringState.YUnit] = "";
                dState[NameStringState.TraceHintYMax] = 100.0;
                dState[NameStringState.MeasData] = false;
            }
            else {
                dState[NameStringState.YUnit] = "V";
            }

            // Linear Y coordinates with the reference position at the bottom and a minimum hint of
            // 0.001.
            dState[NameStringState.TraceHintYMin] = 0.001;
            dState[NameStringState.TraceHintYCoord] = YUnits.Linear;
            dState[NameStringState.TraceHintYRefPos] = 0.0;   // set to bottom of display
            dState.Remove(NameStringState.TraceHintYOnlySyms);


            // Power vs RBW is disabled for inband emissions - only power vs freq
            dState[NameStringState.PowerData] = true; // this disables all the Power graph symbols menu items on the Demd symbols menu

            dState[NameStringState.InputZoom] = true;   // Set input zoom for optimized RBW calcs

            dState[NameStringState.PowerData] = false;
            // Limit 1 is a line named Upper that fails on high values and is placed in the
            // frequency domain.
            dState[NameStringState.Lim1_Display] = (int)LimDisplay.Line;
            dState[NameStringState.Lim1_Draw] = (int)LimDraw.Ref;
            dState[NameStringState.Lim1_Enable] = true;
            dState[NameStringState.Lim1_Fail] = (int)LimFail.High;
            dState[NameStringState.Lim1_Name] = "Upper";
            dState[NameStringState.Lim1_XDomain] = (int)LimXDomain.Frequency;
            dState[NameStringState.Lim1_XRef] = (int)LimXRef.Set;
            dState[NameStringState.Lim1_YFormat] = (int)LimYFormat.LimOnly;

            dState[NameStringState.Lim1_YMargin] = 0.0;

            // Relative levels reference the limit to the data; absolute levels reference it to a
            // set value.
            if (DemodRelPowerLvls == true) {
                dState[NameStringState.Lim1_YRef] = (int)LimYRef.Data; // Relative limit always YRef=2
            }
            else {
                dState[NameStringState.Lim1_YRef] = (int)LimYRef.Set;  //  Regular limit always YRef=0
            }

            dState[NameStringState.Lim1_YRefUser] = 0;
            dState[NameStringState.Lim1_YSide] = (int)LimYSide.Bottom;   // Cross-CC in-band emission limit is same as Per CC

            dState[NameStringState.Lim1_YUnit] = (int)LimYUnit.dBc;
            // The limit's Y reference trace is DemodAvgDataPower, with the limit expressed in dBc.
            dState[NameStringState.Lim1_YRefTrace] = "DemodAvgDataPower";
            dState[NameStringState.UpdateLimitsReqd] = true;
            dState[NameStringState.TstLimCount] = 1;

            // trace.Index is 1-based, while LimVisibleArray and LimFromArray are indexed from 0.
            dState[NameStringMeas.LimVisibleArray[trace.Index - 1]] = true;
            dState[NameStringMeas.LimFromArray[trace.Index - 1]] = dataDictionary.SafeGetValue<int>(NameStringMeas.LimFromArray[trace.Index - 1]);

            dState[NameStringState.ArbXValuesForTraces] = true;  // Unequal lenght traces are not supported by most Trace Features, such as Mask Test
            dState[NameStringState.XSegmentDraw] = (int)XSegDraw.Outside; // lim draw always outside -> bottom

            dState.Remove(NameStringState.ZeroPadding);
        }
    }

    #endregion

}
