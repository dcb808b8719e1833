/*
 * Supports per-carrier trace retrieval for the LTE-Advanced EVM measurement with static name
 * tables, timing derived from carrier parameters, decode flags and a mapping from internal trace
 * names to display names. GetMeasurementStartTime checks the NB-IoT subcarrier spacing, asks
 * GetSymbolTime for the symbol duration and symbols per slot, and then turns the slot and symbol
 * offsets into seconds. ExtractCarrierDecodeInfo reads one carrier's parameter set and writes
 * decode flags into that carrier's shared _ccConfigInfos entry. Small helpers convert parameter
 * arrays, build limit-test keys, copy vectors out of result tables and blank a trace that has no
 * valid data.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Agilent.Common.MemoryManager;
using BriroDor.Graph.DrawEngine;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph.DrawEngine.Wpf;


using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.Lte;
using BriroDor.Physics;
using BriroDor.Instrument;
using BriroDor.Measurements.VSA;
using BriroDor.MeasCoreCommon;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Instrumentation;
using SystemInfo = Keysight.Dca.Instrumentation.SystemInfo;
using InstrumentSystemInfo = Keysight.Dca.Instrumentation.SystemInfo;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;

using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.Vsa;
using BriroDor.Vsa.LTE.UI.ObjectModel;

using CalTableReader = BriroDor.Measurements.LteAdvCommon.CalTableReader;

#endregion

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Helper class to retrieve bebop data on a per trace basis using the ParamsToTraces.xml file
    /// to determine which wbLte parameters (traces) to retrieve data for.
    /// This is often done using reflection. 
    /// The designations of trace1 and trace2 version of a trace name are handled here.
    /// </summary>
    public partial class TraceDataHelper
    {
        private static readonly string[] UserNames = GetIndexedNameArray("User", 50, false, "00");
        private static readonly string[] AutoUserNames = { "QPSK", "16QAM", "64QAM", "256QAM" };
        /// <summary>
        /// Static field initializers run in textual order, so these builders already see UserNames
        /// and AutoUserNames set.
        /// </summary>
        public static readonly string[] TraceNames = GetAllTraceNameArray();
        public static readonly string[] DownlinkTraceNames = GetDownlinkTraceName();
        public static readonly string[] UplinkTraceNames = GetUplinkTraceNames();

        /// <summary>
        /// Finds the first "CC" followed by one or more digits, such as CC0 or CC12.
        /// TranslateToDisplayTraceName uses it to detect a carrier tag.
        /// </summary>
        public static Regex regex = new Regex("CC\\d+");

        /// <summary>
        /// Returns the symbol time based on scale factor
        /// </summary>
        /// <param name="dataDictionary"></param>
        /// <param name="isCPLengNormal"></param>
        /// <param name="symsInSlot"></param>
        /// <returns></returns>
        private double GetSymbolTime(IDataDictionary dataDictionary, bool isCPLengNormal, int ccIndex,
                                     bool isNBIoT3K75Hz, out int symsInSlot)
        {
            double result = 0d;
            // Defaults to 7 so that the out parameter is assigned on every path.
            symsInSlot = 7;
            // Narrows the dictionary to this carrier's parameter set, so every later lookup reads
            // per-carrier values.
            dataDictionary =
                (IDataDictionary)dataDictionary.SafeGet<DataDictionary>(
                    LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // NB-IoT carriers take their timing from the PRACH state and the subcarrier spacing,
            // not from the LTE time scale factor.
            if (IsNBIoTCarriers[ccIndex])
            {
                IBooleanParameter isPrachNBIoT =
                    dataDictionary.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active");
                // When NB-IoT PRACH is active, the fixed value 266.6e-6 s is used with 5 symbols
                // per slot, and isNBIoT3K75Hz is ignored.
                if (isPrachNBIoT.Value)
                {
                    symsInSlot = 5;
                    result = 266.6e-6;
                }
                else
                {
                    symsInSlot = 7;
                    // For 3.75 kHz spacing, 2e-3/7 ≈ 285.7 µs; otherwise 0.5e-3/7 ≈ 71.4 µs.
                    result = (isNBIoT3K75Hz ? 2.0e-3 : 0.5e-3) / symsInSlot;
                }
            }
            else
            {
                // The scale factor divides the symbol time, so a factor above 1 shortens it; a
                // factor of zero would make the result infinite.
                double iScaleFactor = dataDictionary.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
                // Normal cyclic prefix gives 7 symbols per 0.5 ms slot and extended gives 6. For
                // example, extended with factor 2 gives 0.5e-3/6/2 ≈ 41.7 µs.
                symsInSlot = isCPLengNormal ? 7 : 6;
                result = 0.5e-3 / symsInSlot;
                result = result / iScaleFactor;
            }


            return result;
        }

        /// <summary>
        /// Get measurement start time
        /// </summary>
        /// <param name="dataDictionary"></param>
        /// <param name="ccIndex"></param>
        /// <param name="bebopOutput"></param>
        /// <param name="bebopParam"></param>
        /// <returns></returns>
        private double GetMeasurementStartTime(IDataDictionary dataDictionary, bool isCPLengNormal, int ccIndex,
                                               IDictionary bebopOutput, IDictionary bebopParam, out double symbolTime)
        {
            int symsInSlot = 0;
            double result = 0d;

            bool isNBIoT3K75Hz = Is3K75SubcarrierSpacing(dataDictionary, bebopParam, ccIndex);
            symbolTime = GetSymbolTime(dataDictionary, isCPLengNormal, ccIndex, isNBIoT3K75Hz, out symsInSlot);

            int measureOffsetInSlots = MeasureOffsetInSlots(bebopParam, ccIndex);
            int measureOffsetInSymbols = MeasureOffsetInSymbols(bebopParam, ccIndex);

            // This output entry is optional; when it is missing, the start counts from slot 0. The
            // cast below expects a boxed int.
            object startSlot = bebopOutput["lteAnalysisStartSlotIdx"];
            int startSlotIdx = 0;

            if (startSlot != null)
            {
                // startSlotIdx is measured in symbols here: the analysis start slot times
                // symsInSlot.
                startSlotIdx = (int)startSlot * symsInSlot;
            }

            {
                // Example with normal CP, scale factor 1, start slot 2, and offsets of 1 slot and
                // 3 symbols: 2*7 + (1*7+3) = 24 symbols, and 24 × 71.4 µs ≈ 1.714 ms.
                int startSymbolIdx = measureOffsetInSlots * symsInSlot + measureOffsetInSymbols;
                result = symbolTime * (startSlotIdx + startSymbolIdx);
            }


            return result;
        }


        private ComponentCarrierConfgInfo ExtractCarrierDecodeInfo(IDataDictionary dataDictionary,
                                                                   IDictionary bebopParam, int ccIndex)
        {
            // The cached per-carrier entry is modified and returned, so the caller and
            // _ccConfigInfos share one object.
            ComponentCarrierConfgInfo carrierInfo = _ccConfigInfos[ccIndex];
            dataDictionary =
                (IDataDictionary)dataDictionary.SafeGet<DataDictionary>(
                    LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // PBCH was decoded
            LtePhichAlloc PHICHTCTDescriptorBits =
                dataDictionary.SafeGetValue<LtePhichAlloc>("DemodLTEPhichAlloc");
            LtePhichDuration PHICHTCTDuration =
                dataDictionary.SafeGetValue<LtePhichDuration>("DemodLTEPhichDurationMode");
            LtePBCHDecodeType pbchDecodeType =
                dataDictionary.SafeGetValue<LtePBCHDecodeType>("DemodLTEPBCHBitVectorSelect");
            // A PHICH allocation or duration left to auto-detect also counts as decoded (both are
            // carried by the PBCH), not only a PBCH bit vector selection.
            carrierInfo.IsPbchDecoded = PHICHTCTDescriptorBits == LtePhichAlloc.AutoDetect ||
                                        PHICHTCTDuration == LtePhichDuration.AutoDetect ||
                                        pbchDecodeType != LtePBCHDecodeType.None;
            // PCFICH was decoded
            bool isAutoDetectPDCCHAlloc = dataDictionary.SafeGetValue<bool>("DemodLTEPDCCHAllocAutoDetect");
            LtePCFICHDecodeType pcfichDecodeType =
                dataDictionary.SafeGetValue<LtePCFICHDecodeType>("DemodLTEPCFICHBitVectorSelect");
            // PCFICH counts as decoded if PDCCH allocation auto-detect is on or a PCFICH bit
            // vector is selected.
            carrierInfo.IsPcfichDecoded = isAutoDetectPDCCHAlloc || pcfichDecodeType != LtePCFICHDecodeType.None;
            // PHICH was decoded
            carrierInfo.IsPhichDecoded = true;
            // PDCCH was decoded
            bool isRbAutoDetect = dataDictionary.SafeGetValue<bool>("DemodLTERbAutoDetectEnabled");
            LteRbAutoDetectMode rbAutoDetectMode =
                dataDictionary.SafeGetValue<LteRbAutoDetectMode>("DemodLTERbAutoDetectMode");
            LtePDCCHDecodeType pdcchDecodeType =
                dataDictionary.SafeGetValue<LtePDCCHDecodeType>("DemodLTEPDCCHBitVectorSelect");
            // Decode-based RB auto-detect counts as PDCCH and PDSCH decoding even with no bit
            // vector selected; power-based auto-detect does not.
            carrierInfo.IsPdcchDecoded = (isRbAutoDetect && (rbAutoDetectMode == LteRbAutoDetectMode.DecodeBased)) ||
                                         pdcchDecodeType != LtePDCCHDecodeType.None;
            // PDSCH was decoded
            LtePDSCHDecodeType pdschDecodeType =
                dataDictionary.SafeGetValue<LtePDSCHDecodeType>("DemodLTEPDSCHBitVectorSelect");
            carrierInfo.IsPdschDecoded = (isRbAutoDetect && (rbAutoDetectMode == LteRbAutoDetectMode.DecodeBased)) ||
                                         pdschDecodeType != LtePDSCHDecodeType.None;
            // power boost was valid
            bool isPowerDbValid = dataDictionary.SafeGetValue<bool>("DemodLTEAutoDetectPowerLevels");
            // Power levels count as valid only when auto-detect of power levels is on and RB
            // auto-detect is decode-based.
            carrierInfo.IsPwrPaDbValid =
                ((isRbAutoDetect && (rbAutoDetectMode == LteRbAutoDetectMode.DecodeBased)) && isPowerDbValid);
            // PUCCH was decoded
            LtePUCCHDecodeType pucchDecodeType =
                dataDictionary.SafeGetValue<LtePUCCHDecodeType>("DemodLTEPUCCHBitVectorSelect");
            carrierInfo.IsPucchDecoded = pucchDecodeType != LtePUCCHDecodeType.None;
            // PUSCH was decoded
            LtePUSCHDecodeType puschDecodeType =
                dataDictionary.SafeGetValue<LtePUSCHDecodeType>("DemodLTEPUSCHBitVectorSelect");
            carrierInfo.IsPuschDecoded = puschDecodeType != LtePUSCHDecodeType.None;
            // PUSCH Only and Simultaneous ACK/NACK feedback bundling mode enabled
            if (dataDictionary.Contains("DemodLTEPUXCHTddAckNackFbackMode"))
            {
                LteTddAckNackFeedbackModeType pucchTddAckNackFeedbackMode =
                    dataDictionary.SafeGetValue<LteTddAckNackFeedbackModeType>("DemodLTEPUXCHTddAckNackFbackMode");
                carrierInfo.IsPuxchTddHarqAckBundling =
                    pucchTddAckNackFeedbackMode == LteTddAckNackFeedbackModeType.Bundling;
            }

            return carrierInfo;
        }


        /// <summary>
        /// Check if bebopKey exist in the hashtable, copy the data if it exist
        /// </summary>
        /// <param name="bebopOutput"></param>
        /// <param name="bebopKey"></param>
        /// <param name="vector"></param>
        private void CheckAndCopy(IDictionary bebopOutput, string bebopKey, ref ArraySegmentEx<float> vector)
        {
            // If the key is absent, vector is left untouched, so the caller's earlier value stays.
            // The cast throws if the stored value is of another type.
            if (bebopOutput.Contains(bebopKey))
            {
                vector = (ArraySegmentEx<float>)bebopOutput[bebopKey];
            }
        }

        /// <summary>
        /// Translates internal trace names to the display names.
        /// </summary>
        /// <param name="internalName"></param>
        /// <returns></returns>
        public static string TranslateToDisplayTraceName(string internalName)
        {
            // loc stays -1 unless a CC tag with a parseable number is found.
            int loc = -1;
            Match matchCc = regex.Match(internalName);
            if (matchCc.Value.Length > 0)
            {
                // Drops the "CC" prefix before parsing; only whether parsing succeeds matters, not
                // the parsed number.
                var subValue = matchCc.Value.ToString().Remove(0, 2);
                int value = 0;
                if (Int32.TryParse(subValue, out value))
                {
                    loc = internalName.IndexOf("CC");
                }
            }

            string displayName = internalName;
            //Look in TraceName array and apply translation if necessary
            string substring = String.Empty;
            string temp = String.Empty;
            // Cross-CC error summary: Special handling, use same name as base LTE/5385A
            if (internalName.StartsWith("Cross-CC"))
            {
                temp = "Ch1 " + internalName.Replace("Cross-CC", "Cross-carrier");
                temp = temp.TrimEnd(new char[] { '1' });
                return temp;
            }
            // For example, "Acp Summary Trc3" gives "Trc3 ACP Summary Data". A suffix that does
            // not parse as an integer falls back to Trc1.
            if (internalName.StartsWith("Acp Summary Trc")) {

              var subCarrierValue = internalName.Substring("Acp Summary Trc".Length);
              int traceNumber = -1;
              if (Int32.TryParse(subCarrierValue, out traceNumber)) {
                temp = String.Format("Trc{0} ACP Summary Data", traceNumber);
              }
              else {
                temp = String.Format("Trc1 ACP Summary Data");
              }
              return temp;
            }

            // Follows the same rule as the ACP case, producing "Trc<n> OBW Summary Data".
            if (internalName.StartsWith("Obw Summary Trc")) {

              var subCarrierValue = internalName.Substring("Obw Summary Trc".Length);
              int traceNumber = -1;
              if (Int32.TryParse(subCarrierValue, out traceNumber)) {
                temp = String.Format("Trc{0} OBW Summary Data", traceNumber);
              }
              else {
                temp = String.Format("Trc1 OBW Summary Data");
              }
              return temp;
            }

            // Takes the three-character tag and removes four characters, the tag plus the space
            // after it. For example, "Demod CC0 Frame Summary1" becomes "Demod Frame Summary1"
            // with substring "CC0".
            if (loc > -1)
            {
              substring = internalName.Substring(loc, 3);
              displayName = internalName.Remove(loc, 4);
            }
            else {
              // Names with no CC tag are labeled as carrier 0.
              substring = "CC0";
            }

            // Certain Demod tables get fixed wording. The rest map Demod to Ch1 and every IQ to
            // OFDM, so "Demod CC1 IQ Meas Time1" gives "Ch1 OFDM Meas Time (CC1)".
            if (displayName.StartsWith("Demod")) // starts with "Demod"
            {
                //Special case
                if (displayName == "Demod CW0 Decoded Symbol Table1")
                {
                    return "CW0 OFDM Decoded Symbols" + string.Format(" ({0})", substring);
                }
                else if (displayName == "Demod Decoded Symbol Table1")
                {
                    return "Ch1 OFDM Decoded Symbols" + string.Format(" ({0})", substring);
                }
                else if (displayName == "Demod Symbol Table1")
                {
                    return "Ch1 OFDM Symbols" + string.Format(" ({0})", substring);
                }
                else if (displayName == "Demod Error Vector Spectrum1")
                {
                    return "Ch1 OFDM Err Vect Spectrum" + string.Format(" ({0})", substring);
                }
                else if (displayName == "Demod Error Vector Time1")
                {
                    return "Ch1 OFDM Err Vect Time" + string.Format(" ({0})", substring);
                }

                temp = displayName.Replace("Demod", "Ch1");
                temp = temp.Replace("IQ", "OFDM");
                temp = temp.TrimEnd(new char[] { '1' });
                temp += string.Format(" ({0})", substring);
                return temp;
            }
            else if (displayName.StartsWith("MIMO")) // starts with "MIMO"
            {
                // For example, "MIMO CC0 Info Table1" becomes "Ch1 OFDM MIMO Info Table (CC0)".
                temp = displayName.Replace("MIMO", "Ch1 OFDM MIMO");
                temp = temp.TrimEnd(new char[] { '1' });
                temp += string.Format(" ({0})", substring);
                return temp;
            }
            else if (displayName.StartsWith("Layer")) // starts with "Layer"
            {
                if (displayName == "Layer Symbol Table1")
                {
                    return "Layer0 OFDM Symbols" + string.Format(" ({0})", substring);
                }
                else if (displayName == "Layer UE-specific RS Weights1")
                {
                    return "Layer0 UE-specific RS Weights" + string.Format(" ({0})", substring);
                }

                // For example, "Layer CC0 IQ Ref1" becomes "Layer0 OFDM Ref (CC0)".
                temp = displayName.Replace("Layer", "Layer0");
                temp = temp.Replace("IQ", "OFDM");
                temp = temp.TrimEnd(new char[] { '1' });
                temp += string.Format(" ({0})", substring);
                return temp;
            }
            else
            {
                // Any other name gets a Ch1 prefix. For example, "CC0 Spectrum1" becomes "Ch1
                // Spectrum (CC0)".
                temp = "Ch1 " + displayName;
                temp = temp.TrimEnd(new char[] { '1' });
                temp += string.Format(" ({0})", substring);
                return temp;
            }
        }

        /// <summary>
        /// Returns the margin in seconds: 5e-05 s (50 µs) normally, or 0.00018 s (180 µs) for
        /// uplink PRACH.
        /// </summary>
        private double GetCaptureMargin(bool isLteUlPrach)
        {
            // for normal, 50us is enough
            // for LteUlPrach it is unique
            // ref: CTQ 34320_0132


            double fCaptureMargin = 5e-05;
            if (isLteUlPrach)
            {
                fCaptureMargin = 0.00018;
            }
            return fCaptureMargin;
        }


        #region SemiSA Related

        /// <summary>
        /// Empties a trace and marks its state as a hard failure with an explanatory reason text; a
        /// null trace is ignored.
        /// </summary>
        private void ClearTrace(BriroDor.Measurements.VSA.ITraceView trace)
        {
            if (trace == null)
            {
                return;
            }
            AgtVsaDataLib.IDataVector dataVector = trace.DataVector;
            AgtVsaDataLib.IState state = trace.DataState;
            if (dataVector != null)
            {
                dataVector.DataSet((short)0, (int)0, false);
            }
            if (state != null)
            {
                object val;
                // The subcarrier type and data label arrays are touched only when the state
                // already holds them. The LED bits and the reason text are set unconditionally.
                if (state.TryGetItem("DemodOFDMSubcarType", out val))
                    state.ItemArrayDataSet("DemodOFDMSubcarType", (short)0, (int)0);
                if (state.TryGetItem("DataLabelIdxs", out val))
                    state.ItemArrayDataSet("DataLabelIdxs", (short)0, (int)0);
                state["TrcLedBits"] = (int)SamTraceLedBits.HArdFail;
                state["TrcLedReason"] = "Measurement interval does not contain any valid signal, so no data to display";
            }
        }

        #endregion SemiSA Related

        /// <summary>
        /// Helper function for keys
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="inx"></param>
        /// <returns></returns>
        private string KeyLimTest(string sKey, int inx)
        {
            // Produces keys such as "TstLim2_Evm" for inx 2 and sKey "Evm". The D format adds no
            // padding, so inx 12 gives "TstLim12_Evm".
            string sLimtestKey = string.Format("{0}{1:D}{2}{3}", "TstLim", inx, "_",
                                               sKey);
            return sLimtestKey;
        }

        /// <summary>
        ///  Utilities to convert a data dictionary to a regular .net array
        /// </summary>
        /// <param name="dataDictionary"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool[] GetBoolArray(IDataDictionary dataDictionary, string key)
        {
            // Returns null, not an empty array, when the entry is not a boolean parameter array or
            // has no elements, so callers must check for null.
            IBooleanParameterArray paramArr = dataDictionary[key] as IBooleanParameterArray;
            if ((paramArr == null) || (paramArr.Size <= 0))
            {
                return null;
            }
            bool[] boolArr = new bool[paramArr.Size];
            for (int inx = 0; inx < paramArr.Size; inx++)
            {
                boolArr[inx] = paramArr[inx].Value;
            }
            return boolArr;
        }

        private double[] GetDoubleArray(IDataDictionary dataDictionary, string key)
        {
            // Follows the same null-on-missing-or-empty rule as GetBoolArray, but for double
            // parameter arrays.
            IDoubleParameterArray paramArr = dataDictionary[key] as IDoubleParameterArray;
            if ((paramArr == null) || (paramArr.Size <= 0))
            {
                return null;
            }
            double[] boolArr = new double[paramArr.Size];
            for (int inx = 0; inx < paramArr.Size; inx++)
            {
                boolArr[inx] = paramArr[inx].Value;
            }
            return boolArr;
        }

        /// <summary>
        /// Publish the latest non bebop params of the carriers
        /// </summary>
        /// <param name="nonBebopParams"></param>
        public void UpdateNonBebopParams(Hashtable[] nonBebopParams)
        {
            // Keeps the caller's array reference itself, so later changes the caller makes to it
            // are seen here.
            _nonBebopParams = nonBebopParams;
        }
    }



}
