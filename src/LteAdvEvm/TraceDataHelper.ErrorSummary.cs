/*
 * Builds and fills the error-summary trace for one component carrier, either LTE or NB-IoT, chosen
 * by IsNBIoTCarriers[ccIndex]. Each setup method appends comma-separated names to one string and
 * their units to another, writes one "SummaryValueAttrib" entry per row under 1-based keys, and
 * counts the rows. It then stores an index array 1..count, the names, the units and axis settings
 * in the trace's DataState. It also gives the DataVector a single zero complex point. The per-row
 * helper writes frame-summary values into consecutive "SummaryValue" slots from a caller-held
 * counter, showing "---" where a value is missing.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Agilent.Physics;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Agilent.Vsa.Util;
using BriroDor.Types;
using BriroDor.BackusDsp;
using System.Windows.Forms;
using Agilent.Vsa.Measurement.Interop;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvm
{
    public partial class TraceDataHelper
    {

        // Helper method to encapsulate individual summary row info
        //------------------------------------------------
        private void UpdateOneRowInFrameSummary(AgtVsaDataLib.IState state,
            FrameSummaryRowInfo rowInfo, float evm,
            float powerboost, float modFmt, float numRb, float rnti, 
            ref int idx)
        {
            // Each write uses idx and then increments it, so one call fills consecutive slots
            // starting at the caller's idx. The counter advances by five, or by six when the RNTI
            // column is written. The first slot is always a single space.
            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = " ";

            // Err Vector Magnitude
            double tmprd = evm;
            // NaN is tested after narrowing back to float; a missing EVM shows "---" rather than a
            // number.
            if(float.IsNaN((float)tmprd))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else
            {
                // In dB mode the EVM is read as a percentage: 20·log10(evm/100). For example, 1 %
                // gives 20·log10(0.01) = −40 dB and 10 % gives −20 dB. Otherwise the raw value is
                // stored as is.
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] =
                    rowInfo.IsEvmReportedInDb ? 20.0 * Math.Log10(tmprd/100f) : tmprd;
            }

            // Power Boost
            tmprd = powerboost;
            // Zero is grouped with NaN here, so neither log branch below ever receives zero and
            // can't yield negative infinity.
            if (float.IsNaN((float)tmprd) || MathUtil.IsDoubleEqual(tmprd, 0))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else if (rowInfo.IsUseRelPowerLevels)
            {
                // A NaN reference power marks that no reference exists, so no relative level can
                // be formed and the placeholder is shown.
                if (double.IsNaN(rowInfo.RefPower))//no valid ref
                {
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
                }
                else
                {
                    // Relative level in dB is RsScaleFactor + 10·log10(boost/RefPower). For
                    // example, a boost of twice RefPower with a scale factor of 0 gives about
                    // +3.01 dB.
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] =
                         rowInfo.RsScaleFactor + 10 * Math.Log10(tmprd / rowInfo.RefPower);
                }
            }
            else //absolute (dbm)
            {
                // Absolute level is 10·log10(boost) plus the input's V²rms-to-dBm offset. For
                // example, a boost of 0.01 gives −20 dB before the offset is added.
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] =
                    (10 * Math.Log10(tmprd)) + rowInfo.VoltsSqRmsToDbmForInput;
            }

            // Modulation Format
            var tmpi = (int)modFmt;
            // The float is cast to int, which truncates toward zero, before ParseModulationFormat
            // turns it into the displayed value.
            state[state.get_SubKey("SummaryValue", "Idx", idx++)] = ParseModulationFormat(tmpi);

            // Num RBs
            tmprd = numRb;
            // A NaN or zero resource-block count is shown as "---". Any other count is stored as
            // the double, without rounding.
            if (float.IsNaN((float)tmprd) || MathUtil.IsDoubleEqual(tmprd, 0))
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
            }
            else
            {
                state[state.get_SubKey("SummaryValue", "Idx", idx++)] = tmprd;
            }

            // RNTI
            if (rowInfo.IsRbAutoDetectDecodeBased)
            {
                // NaN is tested before the cast because casting NaN to int gives an unspecified
                // result in C#. Both NaN and an RNTI of 0 end up showing "---".
                tmpi = float.IsNaN(rnti) ? 0 : (int) rnti;
                if (tmpi==0)
                {
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = "---";
                }
                else
                {
                    // Formats as "0x" plus at least four uppercase hex digits. For example, 61
                    // becomes "0x003D", and 70000 becomes "0x11170" because wider values are not
                    // cut to four digits.
                    state[state.get_SubKey("SummaryValue", "Idx", idx++)] = 
                    string.Format("0x{0:X4}", tmpi);
                }
            }
        } // end UpdateOneRowInFrameSummary

        /// <summary>
        /// Routes by the carrier's NB-IoT flag. ccIndex must be a valid index here and in
        /// LteAdvParamSet, which both setup methods index with it.
        /// </summary>
        public void SetupErrorSummaryTrace(ITraceView trace, IDataDictionary dataDictionary, 
            IDictionary bebopParam, int ccIndex)
        {
            if (IsNBIoTCarriers[ccIndex])
            {
                SetupErrorSummaryTraceNBIoT(trace, dataDictionary, bebopParam, ccIndex);
            }
            else
            {
                SetupErrorSummaryTraceLte(trace, dataDictionary, bebopParam, ccIndex);
            }
        }  // End SetupErrorSummaryTrace

        /// <summary>
        /// The names string, the units string and the attribute rows must stay in the same order
        /// and have the same length. numRow must equal the number of names so that the index array
        /// lines up with them. Every optional block below therefore adds to all three together.
        /// </summary>
        public void SetupErrorSummaryTraceLte(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex)
        {
            // Passed as the last argument of DataSet when the one-point vector is sized at the
            // end.
            const bool useDataVector = true;
            var dataVector = trace.DataVector;
            var dataState = trace.DataState;

            // Functionality/Features
            dataState["TrcLedBits"] = 32;
            // These feature settings are written before any rows, and the same values are used by
            // the NB-IoT variant.
            dataState["DemodBitsPerSymbol"] = 1;
            dataState["DemodType"] = (short) DemodType.Lte;
            dataState["PowerData"] = false;
            dataState["SummaryHasSymbols"] = false;
            dataState["SummaryRowsWide"] = 12;
            dataState["SummaryRowsNarrow"] = 12;
            dataState["TrcLedBits"] = 32;

            // Check EVM in dB
            var LteParamSet = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // This one flag decides both the unit text ("dB" or "%rms") and the attribute labels
            // for every EVM row below.
            var bIsEvmInDb = LteParamSet.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            // Downlink and uplink differ in several blocks below: power rows, cell-ID rows versus
            // emission and flatness rows, and the unit of one EVM-peak row.
            var bIsDL = IsDownlink(bebopParam);
            var bIsHomActive = LteParamSet.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;

            // Figure out if we're doing a PRACH measurement
            var bIsPrachActive = false;
            // PRACH state is read only for uplink. On downlink it stays false, so the
            // PRACH-specific branches are never taken there.
            if (!bIsDL)
                bIsPrachActive = SafegetBebopParamOutput<bool>(bebopParam, "ltePRACHActive", ccIndex);

            // numRow counts names as they are appended. rowIdx is the 1-based key of the next
            // attribute row and advances once per row written.
            var numRow = 0;
            var rowIdx = 1;

            // Always show EVM and EVM Symbol time adjustment information
            var tmpValues = "EVM,EVMSymTimeAdj";
            // EVM and EVMSymTimeAdj are the first two names, matching attribute rows 1 and 2
            // below.
            numRow += 2;

            // Always show min and max 3GPP EVM values irrespective of 3GPP revision
            tmpValues += ",EVMPeak,EVMPeakIdx,EVMPeakSubcarIdx";
            numRow += 3;

            // EVM units 
            var tmpUnits = bIsEvmInDb ? "dB," : "%rms,";
            // With dB selected the units become "dB,,dB,sym,subcar". That is five units for the
            // five names so far, and EVMSymTimeAdj gets an empty unit.
            tmpUnits += bIsEvmInDb ? ",dB,sym,subcar" : ",%rms,sym,subcar";

            // Row 0
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "EVM,dB,0,0,1" : "EVM,%rms,0,0,1";

            // Row 1
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM At,at,0,10,2";

            // Row 2
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "EVM Pk,dB,0,0,1" : "EVM Pk,%,0,0,1";

            // Row 3 - Different units between Downlink and Uplink PRACH analysis
            if (bIsDL)
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,at sym,0,10,2";
            else if (bIsPrachActive)
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,at subframe,0,10,2";
            else
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,at sym,0,10,2";

            // Row 4
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,subcar,0,3,2";

            //
            // Show only where Data Burst Analysis is enabled
            // 
            var useDataBurstAnalysis = (bool)bebopParam["lteUseDataBurstAnalysis"];
            // The unboxing cast throws unless the parameter holds a bool. When it is true, one
            // name, one unit and one attribute row are added together.
            if (useDataBurstAnalysis)
            {
                // EVM 
                tmpValues += ",DataEVM";
                tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
                numRow++;

                // Row
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "Data EVM,dB,0,0,1" : "Data EVM,%rms,0,0,1";
            }

            // 3GPP EVMs
            tmpValues += ",3GPPEVMQPSK";
            tmpValues += ",3GPPEVM16QAM";
            // The names must be appended in the same order as the attribute rows written after the
            // index array: QPSK, 16QAM, 64QAM, optional 256QAM, then RS EVM.
            tmpValues += ",3GPPEVM64QAM"; // Add 64QAM for LTE Advanced
            if (bIsHomActive)
                tmpValues += ",3GPPEVM256QAM"; // Add 256QAM only if HOM is enabled
            tmpValues += ",RSEVM";
            tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
            tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
            tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
            if (bIsHomActive)
                tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
            tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
            // This counts QPSK, 16QAM, 64QAM and RSEVM, plus 256QAM when HOM is enabled.
            numRow += bIsHomActive ? 5 : 4;

            // Channel Power 
            tmpValues += ",ChannelPower";
            numRow++;
            tmpUnits += ",dBm";

            // DL-only info
            if (bIsDL)
            {
                // RS Tx Power
                tmpValues += ",RSTP";

                // OSTP
                tmpValues += ",OSTP";

                // These two units pair with RSTP and OSTP in the order those names were appended.
                tmpUnits += ",dBm/subcar";
                tmpUnits += ",dBm";

                // RS Rx Power
                tmpValues += ",RSRP";

                // RSSI
                tmpValues += ",RSSI";

                // RS Rx Quality
                tmpValues += ",RSRQ";

                // These units pair with RSRP, RSSI and RSRQ, the last three downlink power names.
                tmpUnits += ",dBm/subcar";
                tmpUnits += ",dBm";
                tmpUnits += ",dB";
                // Five downlink names: RSTP, OSTP, RSRP, RSSI and RSRQ.
                numRow += 5;
            }

            // Error Summary section (common)
            tmpValues += ",FreqErr";
            tmpValues += ",SyncCorr";
            tmpValues += ",SyncType";
            tmpValues += ",CTE";
            tmpValues += ",SymClkErr";
            tmpValues += ",TimeOffset";
            tmpValues += ",IQOffset";
            tmpValues += ",IQGainImb";
            tmpValues += ",IQQuadErr";
            tmpValues += ",IQTimingSkew";
            tmpValues += ",CpLengthMode";

            tmpUnits += ",Hz";
            tmpUnits += ",%";
            // SyncType has no unit, so an empty field keeps the units string aligned with the
            // names.
            tmpUnits += ",";
            tmpUnits += ",%rms";
            tmpUnits += ",ppm";
            tmpUnits += ",sec";
            tmpUnits += ",dB";
            tmpUnits += ",dB";
            tmpUnits += ",deg";
            tmpUnits += ",sec";
            tmpUnits += ",";
            // Eleven names from FreqErr through CpLengthMode, each matched by one unit above.
            numRow += 11;

            // Common items
            if (bIsDL)
            {
                tmpValues += ",CellId";
                tmpUnits += ",";

                // PRS
                tmpValues += ",CellIdGroupSector";
                tmpValues += ",RSPRS";
                tmpUnits += ",";
                tmpUnits += ",";
                // Three downlink names: CellId, CellIdGroupSector and RSPRS.
                numRow += 3;
            }
            else
            {
                tmpValues += ",InBandEmissionsResult";
                tmpValues += ",InBandEmissionsMargin";
                tmpValues += ",InBandEmissionsMarginLocationSlot";
                tmpValues += ",InBandEmissionsMarginLocationRB";
                tmpUnits += ",";
                tmpUnits += ",";
                tmpUnits += ",";
                tmpUnits += ",";
                // Four in-band-emission names, each with an empty unit.
                numRow += 4;

                // PRACH analysis leaves out the four spectral-flatness entries, both here and in
                // the attribute rows below.
                if (!bIsPrachActive)
                {
                    tmpValues += ",SpectralFlatnessResult";
                    tmpValues += ",SpectralFlatnessMargin";
                    tmpValues += ",SpectralFlatnessMarginLocationSlot";
                    tmpValues += ",SpectralFlatnessMarginLocationSC";
                    tmpUnits += ",";
                    tmpUnits += ",";
                    tmpUnits += ",";
                    tmpUnits += ",";
                    numRow += 4;
                }
            }

            // Built only after every name has been counted, so numRow is final here. For example,
            // downlink without data burst or HOM gives 5+4+1+5+11+3 = 29 entries, numbered 1..29.
            // Uplink non-PRACH with both options gives 5+1+5+1+11+4+4 = 31.
            var tmpIdxs = new short[numRow];
            short offset = 1;
            for (var i = 0; i < numRow; i++)
            {
                tmpIdxs[i] = offset++;
            }

            // 3GPP EVM, RS EVM and channel power rows
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? " - 3GPP-defined QPSK EVM,dB,0,0,1" : " - 3GPP-defined QPSK EVM,%rms,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? " - 3GPP-defined 16QAM EVM,dB,0,0,1" : " - 3GPP-defined 16QAM EVM,%rms,0,0,1";

            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? " - 3GPP-defined 64QAM EVM,dB,0,0,1" : " - 3GPP-defined 64QAM EVM,%rms,0,0,1";
            if (bIsHomActive)
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? " - 3GPP-defined 256QAM EVM,dB,0,0,1" : " - 3GPP-defined 256QAM EVM,%rms,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "RS EVM,dB,0,0,1" : "RS EVM,%rms,0,0,1";
            // Channel Power follows the 3GPP and RS EVM rows, matching its place in the names
            // list.
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Channel Power,dBm,0,0,1";

            // DL-only power rows
            if (bIsDL)
            {
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Tx. Power (Avg),dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "OFDM Sym. Tx. Power,dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Rx. Power (Avg),dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RSSI,dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Rx. Quality,dB,0,0,1";
            }

            // Error Summary rows (common)
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "\u0007\u0008Freq Err,Hz,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SyncCorr,%,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SyncType,using,0,10,2";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Common Tracking Error,%rms,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SymClk Err,ppm,0,0,2";
            // Written with the current rowIdx and no increment, so this width shares its key with
            // the Time Offset row written next. Moving it after that write would attach it to the
            // following row.
            dataState[dataState.get_SubKey("SummaryValueDataWidth", "Idx", rowIdx)] = 20;
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Time Offset,sec,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Offset,dB,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Gain Imbalance,dB,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Quad. Error,deg,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Timing Skew,sec,0,0,1";
            // This is the last common row. The direction-specific rows that follow take the keys
            // after it.
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "\u0007\u0008CP Length Mode,,0,7,1";

            if (bIsDL) // Downlink
            {
                // As with Time Offset, this width is keyed to the Cell ID row written next.
                dataState[dataState.get_SubKey("SummaryValueDataWidth", "Idx", rowIdx)] = 20;
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Cell ID,,0,7,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Cell ID Group/Sector,,0,7,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS PRS,,0,7,1";
            }
            else // Uplink
            {
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "\u0007\u0008In-band Emissions Result,,0,7,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "  - In-band Emissions Margin,dB,0,0,1";
                // The two "Margin at" rows give the location of the in-band-emission margin, by
                // slot and by RB.
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,at Slot,0,10,2";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,RB,0,3,2";
                // This uses the same PRACH condition as the names block, so the row count and the
                // flatness rows stay consistent.
                if (!bIsPrachActive)
                {
                    dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Spectral Flatness Result,,0,7,1";
                    dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "  - Spectral Flatness Margin,dB,0,0,1";
                    dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,at Slot,0,10,2";
                    dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,subcarrier,0,3,2";
                }
            }

            // Set final properties
            dataState["SummaryValueIdxs"] = tmpIdxs;
            // The names and units are stored together with the index array set just above.
            dataState["SummaryValueNames"] = tmpValues;
            dataState["SummaryValueUnits"] = tmpUnits;
            // Axis settings for the trace: 1e-6 per point, starting at 0, with seconds on X and
            // volts on Y.
            dataState["XDelta"] = 1e-6;
            dataState["XDomain"] = 2;
            dataState["XStart"] = 0.0;
            dataState["XUnit"] = "Sec";
            dataState["YUnit"] = "V";

            // Two floats make one complex sample, so Length/2 gives a vector length of 1.
            var tmpData = new float[2] { 0.0f, 0.0f };
            dataVector.DataSet((short)AgtVsaDataLib.DataVectorType.Complex,
                tmpData.Length / 2, useDataVector);
            // The data is copied in after DataSet has sized the vector as complex with that one
            // point.
            dataVector.DataCopy = tmpData;

        } // End SetupErrorSummaryTraceLte


        /// <summary>
        /// Uses the same layout as the LTE version but reads a different data-burst key. It has no
        /// per-modulation 3GPP EVM rows, no CP-length row and no PRACH handling. Downlink adds
        /// cell-ID rows, and uplink adds an RU/preamble-index row plus in-band-emission rows.
        /// </summary>
        public void SetupErrorSummaryTraceNBIoT(ITraceView trace, IDataDictionary dataDictionary, 
            IDictionary bebopParam, int ccIndex)
        {
            const bool useDataVector = true;
            var dataVector = trace.DataVector;
            var dataState = trace.DataState;

            // Functionality/Features
            dataState["TrcLedBits"] = 32;
            dataState["DemodBitsPerSymbol"] = 1;
            dataState["DemodType"] = (short)DemodType.Lte;
            dataState["PowerData"] = false;
            dataState["SummaryHasSymbols"] = false;
            dataState["SummaryRowsWide"] = 12;
            dataState["SummaryRowsNarrow"] = 12;
            dataState["TrcLedBits"] = 32;

            // Check EVM in dB
            var LteParamSet = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            var bIsEvmInDb = LteParamSet.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            // Only the downlink flag shapes this layout. No HOM or PRACH state is read.
            var bIsDL = IsDownlink(bebopParam);

            var numRow = 0;
            var rowIdx = 1;

            // Always show EVM and EVM Symbol time adjustment information
            var tmpValues = "EVM,EVMSymTimeAdj";
            numRow += 2;

            // Always show min and max 3GPP EVM values irrespective of 3GPP revision
            tmpValues += ",EVMPeak,EVMPeakIdx,EVMPeakSubcarIdx";
            numRow += 3;

            // EVM units 
            var tmpUnits = bIsEvmInDb ? "dB," : "%rms,";
            tmpUnits += bIsEvmInDb ? ",dB,sym,subcar" : ",%rms,sym,subcar";

            // Row 0
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "EVM,dB,0,0,1" : "EVM,%rms,0,0,1";

            // Row 1
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM At,at,0,10,2";

            // Row 2
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "EVM Pk,dB,0,0,1" : "EVM Pk,%,0,0,1";

            // Row 3
            if (bIsDL)
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,at sym,0,10,2";
            else
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,at sym,0,10,2";

            // Row 4
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "EVM Pk At,subcar,0,3,2";

            //
            // Show only where Data Burst Analysis is enabled
            // 
            var useDataBurstAnalysis = (bool)bebopParam["nbiotUseDataBurstAnalysis"];
            // This is the NB-IoT counterpart of the LTE data-burst flag. The cast throws unless
            // the entry holds a bool.
            if (useDataBurstAnalysis)
            {
                // EVM 
                tmpValues += ",DataEVM";
                tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";
                numRow++;

                // Row
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "Data EVM,dB,0,0,1" : "Data EVM,%rms,0,0,1";
            }

            // 3GPP EVMs
            tmpValues += ",RSEVM"; // Add RS EVM for NBIoT
            // RS EVM is the only EVM added after the optional Data EVM. It takes the same dB or
            // %rms unit as the other EVM rows.
            tmpUnits += bIsEvmInDb ? ",dB" : ",%rms";

            // Channel Power 
            tmpValues += ",ChannelPower";
            tmpUnits += ",dBm";

            // Counts the two names just appended: RSEVM and ChannelPower.
            numRow += 2;

            // DL-only info
            if (bIsDL)
            {
                tmpValues += ",RSTP";
                tmpValues += ",OSTP";
                tmpValues += ",RSRP";
                tmpValues += ",RSSI";
                tmpValues += ",RSRQ";

                tmpUnits += ",dBm/subcar";
                tmpUnits += ",dBm";
                tmpUnits += ",dBm/subcar";
                tmpUnits += ",dBm";
                tmpUnits += ",dB";
                // The same five downlink power names as in the LTE layout, appended with their
                // five units in the same order.
                numRow += 5;
            }


            // Error Summary section (common)
            tmpValues += ",FreqErr";
            tmpValues += ",SyncCorr";
            tmpValues += ",SyncType";
            tmpValues += ",CTE";
            tmpValues += ",SymClkErr";
            tmpValues += ",TimeOffset";
            tmpValues += ",IQOffset";
            tmpValues += ",IQGainImb";
            tmpValues += ",IQQuadErr";
            tmpValues += ",IQTimingSkew";

            tmpUnits += ",Hz";
            tmpUnits += ",%";
            tmpUnits += ",";
            tmpUnits += ",%rms";
            tmpUnits += ",ppm";
            tmpUnits += ",sec";
            tmpUnits += ",dB";
            tmpUnits += ",dB";
            tmpUnits += ",deg";
            tmpUnits += ",sec";
            // Ten names, which is the LTE error-summary set without CpLengthMode.
            numRow += 10;

            // Common items
            if (bIsDL)
            {
                tmpValues += ",CellId";
                tmpUnits += ",";

                tmpValues += ",CellIdGroupSector";
                // Two downlink names, CellId and CellIdGroupSector.
                numRow += 2;
            }
            else
            {
                // On uplink the RU index name comes first, matching the "RU/Preamble Index"
                // attribute row written before the emission rows.
                tmpValues += ",RUIndexForSingleTone";
                tmpUnits += ",";
                numRow += 1;

                tmpValues += ",InBandEmissionsResult";
                tmpValues += ",InBandEmissionsMargin";
                tmpValues += ",InBandEmissionsMarginLocationSlot";
                tmpValues += ",InBandEmissionsMarginLocationRB";
                tmpUnits += ",";
                tmpUnits += ",";
                tmpUnits += ",";
                tmpUnits += ",";
                // Four in-band-emission names complete the uplink set. No spectral-flatness
                // entries are added in NB-IoT.
                numRow += 4;
            }

            // For example, downlink without data burst gives 5+2+5+10+2 = 24 entries. Uplink with
            // data burst gives 6+2+10+1+4 = 23.
            var tmpIdxs = new short[numRow];
            short offset = 1;
            for (var i = 0; i < numRow; i++)
            {
                tmpIdxs[i] = offset++;
            }

            // RS EVM and channel power rows
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = bIsEvmInDb ? "RS EVM,dB,0,0,1" : "RS EVM,%rms,0,0,1";
            // Channel Power follows RS EVM, which is the order they were appended in the names
            // list.
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Channel Power,dBm,0,0,1";

            // DL-only power rows
            if (bIsDL)
            {
                // These five downlink power rows match the RSTP through RSRQ entries in the NB-IoT
                // names list above.
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Tx. Power (Avg),dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "OFDM Sym. Tx. Power,dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Rx. Power (Avg),dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RSSI,dBm,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RS Rx. Quality,dB,0,0,1";
            }

            // Error Summary rows (common)
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "\u0007\u0008Freq Err,Hz,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SyncCorr,%,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SyncType,using,0,10,2";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Common Tracking Error,%rms,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "SymClk Err,ppm,0,0,2";
            // The width takes the Time Offset row's key because rowIdx is not incremented here.
            dataState[dataState.get_SubKey("SummaryValueDataWidth", "Idx", rowIdx)] = 20;
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Time Offset,sec,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Offset,dB,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Gain Imbalance,dB,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Quad. Error,deg,0,0,1";
            dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "IQ Timing Skew,sec,0,0,1";

            if (bIsDL) // Downlink
            {
                // This width is keyed to the Cell ID row written next.
                dataState[dataState.get_SubKey("SummaryValueDataWidth", "Idx", rowIdx)] = 20;
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Cell ID,,0,7,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Cell ID Group/Sector,,0,7,1";
            }
            else // Uplink
            {
                // This width is keyed to the RU/Preamble Index row written next.
                dataState[dataState.get_SubKey("SummaryValueDataWidth", "Idx", rowIdx)] = 20;
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "RU/Preamble Index,,0,7,1";
                // Four in-band-emission rows follow the RU row. Together they make five uplink
                // rows, matching the five uplink names.
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "\u0007\u0008In-band Emissions Result,,0,7,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "  - In-band Emissions Margin,dB,0,0,1";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,at Slot,0,10,2";
                dataState[dataState.get_SubKey("SummaryValueAttrib", "Idx", rowIdx++)] = "Margin at,subcarrier,0,3,2";
            }

            // Set final properties
            dataState["SummaryValueIdxs"] = tmpIdxs;
            dataState["SummaryValueNames"] = tmpValues;
            dataState["SummaryValueUnits"] = tmpUnits;
            // The axis settings are the same as in the LTE setup.
            dataState["XDelta"] = 1e-6;
            dataState["XDomain"] = 2;
            dataState["XStart"] = 0.0;
            dataState["XUnit"] = "Sec";
            dataState["YUnit"] = "V";

            // A single zero complex point, sized by Length/2 = 1 as in the LTE setup.
            var tmpData = new float[2] { 0.0f, 0.0f };
            dataVector.DataSet((short)AgtVsaDataLib.DataVectorType.Complex,
                tmpData.Length / 2, useDataVector);
            dataVector.DataCopy = tmpData;

        } // End SetupErrorSummaryTraceNBIoT

        /// <summary>
        /// Uses the same NB-IoT flag as SetupErrorSummaryTrace. While the flag is unchanged, a
        /// carrier's update follows the same branch as its setup, so the values land in the row
        /// layout that setup defined.
        /// </summary>
        public void UpdateErrorSummaryTrace(ITraceView trace, IDataDictionary dataDictionary, 
            IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            if (IsNBIoTCarriers[ccIndex])
            {
                UpdateErrorSummaryTraceNBIoT(trace, dataDictionary, bebopOutput, bebopParam, ccIndex);
            }
            else
            {
                UpdateErrorSummaryTraceLte(trace, dataDictionary, bebopOutput, bebopParam, ccIndex);
            }
        } // End UpdateErrorSummaryTrace
    }
}
