/*
 * Fills the error-summary table of one LTE carrier's trace. It reads demodulator results from
 * bebopOutput, plus settings from bebopParam and the carrier's parameter set, and writes each
 * result in turn into the trace's DataState under numbered "SummaryValue" keys starting at 1.
 * Which rows appear depends on dB reporting, link direction, data burst analysis, HOM enable,
 * PRACH analysis and antenna port count, so row numbers shift with those settings. A NaN result is
 * shown as "---". The uplink pass/fail blocks also write "SummaryValueAttrib" row labels, and the
 * data vector ends as one complex zero point.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.VSA;
using Agilent.Vsa.Util;
using AgtVsaDataLib;
using System;
using System.Collections;
using Keysight.SA.Data;
using System.Collections.Generic;
using System.Linq;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// Trace data helper at Meas level.
    /// 1. Get the original data from bebop interface IDictionary, put into AgtVsaDataLib trace dataVector. 
    /// Each trace contain 1 data vector, 1 temp vector, 1 tmpState, 1 States.
    /// If the trace data is Cplx data, each data vector contain 2 float number (float[2]), [0] is real part, [1] is imaginary part,
    /// 9kHz~3.5GHz frame has 6001 buckets, each bucket is float[2], so the vector length is 12002, which contain cplx data.
    /// For summary data, data length is 1, one summary result is 1 float.
    /// tmpState is the temp variables if you want to calculate, like you need to do integration. normally they are null.
    /// States contain trace property like Min/Max X/Y, RFAtten value, etc. you need to fill this data to show the trace in VSA graph window
    /// 
    ///  2. Update the IDictionary to AgtVsaDataLib trace dataVector.Fill the trace property for each trace. 
    ///  Trace property is different for different Trace type (cplx/fullspan/Summary, etc).
    /// </summary>
    public partial class TraceDataHelper
    {

        #region Public Methods

        /// <summary>
        /// ccIndex selects the carrier's parameter set, its per-carrier bebopParam values and its
        /// NB-IoT flag, so it must be a valid carrier index for all three. Each row is found by its
        /// position alone, so adding, removing or reordering a write below shifts every later row
        /// number. Each value is read by unboxing, and a cast such as (double) needs exactly that
        /// boxed type: a boxed int read as double throws InvalidCastException.
        /// </summary>
        public void UpdateErrorSummaryTraceLte(ITraceView trace, IDataDictionary dataDictionary,
            IDictionary bebopOutput, IDictionary bebopParam, int ccIndex)
        {
            // LteAdvParamSet maps the carrier index to the name of that carrier's parameter set,
            // and all paramSet reads below come from it.
            IDataDictionary paramSet = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // When true, each EVM percentage is shown as 20·log10(pct/100). For example, 1 %
            // becomes −40 dB and 10 % becomes −20 dB. The power, error and impairment rows are
            // never converted.
            bool isReportInDb = paramSet.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            bool isDownlink = IsDownlink(bebopParam);
            // Only the frequency error row is multiplied by this factor. No other row uses it.
            double freqErrorScaleFactor = paramSet.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            bool isPrachAnalysis = IsPrachAnalysis(bebopParam, ccIndex);
            int numberOfAntennaPort = NumberOfAntennaPort(bebopParam, ccIndex);

            // An lteCpLengthMode of 1 means the CP length is auto-detected. This flag only chooses
            // the "(auto)" suffix on the CP length row.
            bool isCpLengthAutoDetect = SafegetBebopParamOutput<int>(bebopParam, "lteCpLengthMode", ccIndex) == 1;
            // The buffer and the complex flag are used only at the end, when the trace's data
            // vector is sized and filled.
            float[] floatData = null;
            bool complex = true;

            bool isHomActive = paramSet.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;

            IDataVector vectorTrace = trace.DataVector; //For complex IAgtDataVector object, you have to cast it as IAgtCplxVector object

            // All summary rows, and the attribute labels for the uplink pass/fail blocks, are
            // stored as keyed entries in this state object.
            IState state = trace.DataState;
            state["TrcLedBits"] = 32; //use to turn LED red.

            // Every value write uses index++, so a row's number is one more than the count of rows
            // written before it. The attribute writes use index without incrementing it, so a
            // label shares the number of the value written right after it.
            int index = 1;

            // In the output map EVM results are given in percent while we need EVM results in dB (8/2012)
            double item = (double)bebopOutput["fofdmEVM"];
            // iValue and numValue are scratch holders for int results, reused through the method.
            int iValue = 0;
            int numValue = 0;
            // A NaN overall EVM still writes two rows, the EVM and the window description, so
            // every later row keeps the same number as when EVM is valid.
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                // For example, 2.5 % in dB mode gives 20·log10(0.025) ≈ −32.04 dB. A zero
                // percentage gives negative infinity from Math.Log10.
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
                // This result is unboxed as int and then held as a double. Values 1, 2 and 3
                // select the named EVM window rows, and IsDoubleEqual compares against those whole
                // numbers.
                item = (int)bebopOutput["lteReportedEvmSymTimeAdj"];
                if (MathUtil.IsDoubleEqual(item,1))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "EVM Window Start";
                }
                else if (MathUtil.IsDoubleEqual(item,2))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "EVM Window End";
                }
                else if (MathUtil.IsDoubleEqual(item,3))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "EVM Window Center";
                }
                else
                {
                    // Any other window value falls back to the numeric symbol time adjustment read
                    // from bebopParam for this carrier. For example, 3.125 is shown as "3.125 % of
                    // FFT".
                    item = SafegetBebopParamOutput<double>(bebopParam, "fofdmSymTimeAdj", ccIndex);
                    state[state.SubKey("SummaryValue", "Idx", index++)] = string.Format("{0:G} % of FFT", item);
                }
            }
            // Peak EVM fills three rows: the value, its symbol index and its subcarrier index. A
            // NaN peak therefore writes three "---" rows to keep the later numbering.
            item = (double)bebopOutput["fofdmEVMPk"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
                // The peak symbol and subcarrier indexes are stored as the boxed objects read from
                // the map, with no cast or formatting.
                state[state.SubKey("SummaryValue", "Idx", index++)] = bebopOutput["fofdmEVMPkIdx"];
                state[state.SubKey("SummaryValue", "Idx", index++)] = bebopOutput["fofdmEVMSubcarPkIdx"];
            }

            // This entry must be a boxed bool. When true it adds one data EVM row, so every row
            // after it moves down by one.
            bool useDataBurstAnalysis = (bool)(bebopParam["lteUseDataBurstAnalysis"]);
            if (useDataBurstAnalysis)
            {
                item = (double)bebopOutput["fofdmDataEVM"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
                }
            }
            // The QPSK, 16QAM and 64QAM EVM rows are written in every case, each with the same NaN
            // and dB handling as the overall EVM.
            item = (double)bebopOutput["lte3gppPxschQpskEVM"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
            }

            item = (double)bebopOutput["lte3gppPxschQam16EVM"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
            }

            item = (double)bebopOutput["lte3gppPxschQam64EVM"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
            }
            // The 256QAM EVM row exists only when HOM is enabled in the parameter set. When it is
            // off, the rows that follow move up by one.
            if (isHomActive)
            {
                item = (double)bebopOutput["lte3gppPxschQam256EVM"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
                }
            }

            // The pilot EVM uses the same percent-to-dB rule as the data EVM rows.
            item = (double)bebopOutput["fofdmPilotEVM"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = isReportInDb ? 20.0 * Math.Log10(((double)item) / 100.0) : item;
            }

            // Power in the time domain is written as read, without the dB conversion used for EVM.
            item = (double)bebopOutput["ltePowerInTimeDomain"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            // A downlink carrier adds five rows in fixed order: RSTP, OSTP, RSRP, RSSI and RSRQ.
            // Each row is "---" when its value is NaN.
            if (isDownlink)
            {
                item = (double)bebopOutput["lteRSTP"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                }

                item = (double)bebopOutput["lteOSTP"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                }

                item = (double)bebopOutput["lteRSRP"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                }

                item = (double)bebopOutput["lteRSSI"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                }

                item = (double)bebopOutput["lteRSRQ"];
                if (double.IsNaN(item))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                }
            }

            // The frequency error is scaled before display. For example, a raw 150 with a factor
            // of 1 shows 150, and with a factor of 2 shows 300.
            item = (double)bebopOutput["fofdmFreqErr"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item * freqErrorScaleFactor;
            }

            // The sync correlation, and later the CPE, symbol clock error and pre-demod start
            // rows, are written as read whenever they are not NaN.
            item = (double)bebopOutput["fofdmSyncCorr"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }
            // lteSyncType can arrive as either a boxed int or a boxed double. Checking the type
            // first picks the read that matches, so the unboxing does not throw.
            if (bebopOutput.Contains("lteSyncType"))
            {
                if (bebopOutput["lteSyncType"] is int)
                {
                    item = SafegetBebopParamOutput<int>(bebopOutput, "lteSyncType", ccIndex);
                }
                else
                {
                    item = SafegetBebopParamOutput<double>(bebopOutput, "lteSyncType", ccIndex);
                }
            }
            // The sync type row is always written. Its text depends on whether this carrier is
            // flagged as NB-IoT.
            state[state.SubKey("SummaryValue", "Idx", index++)] = ResultHelper.SyncTypeFormatFunc(item, IsNBIoTCarriers[ccIndex]);

            item = (double)bebopOutput["fofdmCPE"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            item = (double)bebopOutput["fofdmSymClkErr"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            item = (double)bebopOutput["fofdmPreDemodStart"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }
            // This is true for a downlink with more than one antenna port. In that case the gain
            // imbalance, quadrature error and timing skew rows show "---" even when their values
            // are valid, while the IQ offset row is still shown.
            bool showIqMDMatrix = isDownlink && numberOfAntennaPort > 1;

            item = (double)bebopOutput["fofdmIQOffset"];
            if (double.IsNaN(item))
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            item = (double)bebopOutput["fofdmIQGainImb"];
            // The non-short-circuit | evaluates both sides, and with two bools it gives the same
            // result as ||.
            if (double.IsNaN(item) | showIqMDMatrix)
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            item = (double)bebopOutput["fofdmIQQuadErr"];
            if (double.IsNaN(item) | showIqMDMatrix)
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }

            item = (double)bebopOutput["fofdmIQTimingSkew"];
            if (double.IsNaN(item) | showIqMDMatrix)
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = item;
            }
            // Under PRACH analysis the CP length row is still written, as "---", so the rows after
            // it keep their positions.
            if (isPrachAnalysis)
            {
                state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
            }
            else
            {
                // A boxed double here means there is no detected CP length. Otherwise the value is
                // an int where 1 means Normal and anything else means Extended.
                object tempValue = bebopOutput["lteDetCpLengthMode"];
                if (tempValue.GetType() == typeof(double))
                {
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                }
                else
                {
                    iValue = (int)bebopOutput["lteDetCpLengthMode"];
                    if (isCpLengthAutoDetect)
                    {
                        // In auto-detect mode the suffix marks the CP length as detected. For
                        // example, 1 gives "Normal(auto)" and 2 gives "Extended(auto)".
                        state[state.SubKey("SummaryValue", "Idx", index++)] = iValue == 1 ? "Normal(auto)" : "Extended(auto)";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = iValue == 1 ? "Normal" : "Extended";
                    }
                }
            }

            if (isDownlink)
            {
                // An lteCellIdMode of 1 means the cell ID is auto-detected. The mode is read per
                // carrier from bebopParam.
                iValue = SafegetBebopParamOutput<int>(bebopParam, "lteCellIdMode", ccIndex);
                bool isCellIdAutoDetect = iValue == 1;
                if (isCellIdAutoDetect)
                {
                    // As with the CP length, a boxed double means there is no detected cell ID,
                    // and a valid ID arrives as an int.
                    object tempValue = bebopOutput["lteDetCellId"];
                    if (tempValue.GetType() == typeof(double))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        // The D format prints the integer with no padding. For example, 42 becomes
                        // "42 (auto)".
                        state[state.SubKey("SummaryValue", "Idx", index++)] = string.Format("{0:D} (auto)", (int)bebopOutput["lteDetCellId"]);
                    }
                    // The cell ID group is read as a double, and NaN means it is unavailable. In
                    // auto mode even the missing value keeps the "(auto)" suffix.
                    item = (double)bebopOutput["lteDetCellIdGroup"];
                    if (double.IsNaN(item))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "--- (auto)";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = $"{LteAdvEvmCommon.ResultHelper.CellIdGroupSectorFormatFunc(item)} (auto)";
                    }
                }
                else
                {
                    // In manual cell ID mode the same two rows are written without the suffix. The
                    // cell ID is stored as an int rather than as a string.
                    object tempValue = bebopOutput["lteDetCellId"];
                    if (tempValue.GetType() == typeof(double))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = (int)bebopOutput["lteDetCellId"];
                    }
                    item = (double)bebopOutput["lteDetCellIdGroup"];
                    if (double.IsNaN(item))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = LteAdvEvmCommon.ResultHelper.CellIdGroupSectorFormatFunc(item);
                    }
                }

                // The PRS flag is unboxed as int, widened to double and then passed to the
                // formatter for its display text.
                item = (int)bebopOutput["ltePilotPRS"];
                state[state.SubKey("SummaryValue", "Idx", index++)] = LteAdvEvmCommon.ResultHelper.PilotPrsFormatFunc(item);
            }
            else
            {
                // For uplink, InBandEmissionPassFail equal to 0 takes the PASS branch, and any
                // other value takes the FAIL branch. Both branches write four rows: result,
                // margin, slot and RB. Each value is preceded by an attribute label at the same
                // index.
                iValue = (int)bebopOutput["InBandEmissionPassFail"];
                if (iValue == 0)
                {
                    // The label is written before the value's index++, so it is attached to the
                    // same row as the PASS text. The PASS and FAIL label strings differ in their
                    // text and in one numeric field.
                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "\a\bIn-band Emissions Result,,0,7,6,1";
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "PASS";
                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "  - Narrowest pass margin,dB,0,0,6,1";
                    // The margin row shows the narrowest pass margin in this branch and the widest
                    // fail margin in the other.
                    item = (double)bebopOutput["InBandEmissionMargin"];
                    if (double.IsNaN(item))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                    }

                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,at Slot,0,10,6,2";
                    numValue = (int)bebopOutput["InBandEmissionSlot"];
                    // −999 marks a slot that was not found and is shown as "---". Any other int is
                    // stored as is.
                    if (numValue == -999)
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                    }

                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,RB,0,3,6,2";
                    // The RB uses the same −999 rule as the slot.
                    numValue = (int)bebopOutput["InBandEmissionRB"];
                    if (numValue == -999)
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                    }
                }
                else
                {
                    // This branch mirrors the PASS layout row for row, so the total row count is
                    // the same whichever way the test goes.
                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "\a\bIn-band Emissions Result,,0,7,10,1";
                    state[state.SubKey("SummaryValue", "Idx", index++)] = "FAIL";
                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "  - Widest fail margin,dB,0,0,10,1";
                    item = (double)bebopOutput["InBandEmissionMargin"];
                    if (double.IsNaN(item))
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                    }

                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,at Slot,0,10,10,2";
                    numValue = (int)bebopOutput["InBandEmissionSlot"];
                    if (numValue == -999)
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                    }

                    state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,RB,0,3,10,2";
                    numValue = (int)bebopOutput["InBandEmissionRB"];
                    if (numValue == -999)
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                    }
                    else
                    {
                        state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                    }
                }
                // Spectral flatness adds four more rows only when PRACH analysis is off. It uses
                // the same result, margin, slot and label layout as in-band emissions, but with a
                // subcarrier row in place of the RB row.
                if (!isPrachAnalysis)
                {
                    // A SpectralFlatnessPassFail of 0 takes the PASS branch.
                    iValue = (int)bebopOutput["SpectralFlatnessPassFail"];
                    if (iValue == 0)
                    {
                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "\a\bSpectral Flatness Result,,0,7,6,1";
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "PASS";
                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "  - Narrowest pass margin,dB,0,0,6,1";
                        item = (double)bebopOutput["SpectralFlatnessMargin"];
                        if (double.IsNaN(item))
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                        }

                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,at Slot,0,10,6,2";
                        numValue = (int)bebopOutput["SpectralFlatnessSlot"];
                        if (numValue == -999)
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                        }

                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,subcarrier,0,3,6,2";
                        // A subcarrier index of −999 is shown as "---", as for the slot.
                        numValue = (int)bebopOutput["SpectralFlatnessSC"];
                        if (numValue == -999)
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                        }
                    }
                    else
                    {
                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "\a\bSpectral Flatness Result,,0,7,10,1";
                        state[state.SubKey("SummaryValue", "Idx", index++)] = "FAIL";
                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "  - Widest fail margin,dB,0,0,10,1";
                        item = (double)bebopOutput["SpectralFlatnessMargin"];
                        if (double.IsNaN(item))
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = item;
                        }

                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,at Slot,0,10,10,2";
                        numValue = (int)bebopOutput["SpectralFlatnessSlot"];
                        if (numValue == -999)
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                        }

                        state[state.SubKey("SummaryValueAttrib", "Idx", index)] = "Margin at,subcarrier,0,3,10,2";
                        // This uses the same −999 rule as in the PASS branch.
                        numValue = (int)bebopOutput["SpectralFlatnessSC"];
                        if (numValue == -999)
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = "---";
                        }
                        else
                        {
                            state[state.SubKey("SummaryValue", "Idx", index++)] = numValue;
                        }
                    }
                }
            }

            // The summary trace carries one complex point, zero for both real and imaginary parts.
            // The results themselves live in the state rows written above.
            floatData = new float[2];
            floatData[0] = 0;
            floatData[1] = 0;
            // The float count is divided by two because each complex point takes two floats. Two
            // floats give a trace size of one point.
            int TraceSize = floatData.Length / 2;
            // The vector is declared as 4-byte floats with one point and the complex flag,
            // matching the two-float buffer.
            vectorTrace.DataSet((short)DataFormat.afFloat4, TraceSize, complex);
            // The buffer is assigned after DataSet has set the vector's format and length to one
            // complex point.
            vectorTrace.DataCopy = floatData;
        }

        #endregion Public Methods
    }
}
