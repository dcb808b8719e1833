/*
 * Builds the error-summary table and the IQ measurement traces for one component carrier of an
 * LTE-Advanced or NB-IoT demodulation. Results come from the bebopOutput dictionary, and settings
 * come from bebopParam and from the per-carrier data dictionary that ccIndex selects.
 * UpdateErrorSummaryTraceNBIoT writes the summary as numbered SummaryValue rows, with optional
 * SummaryValueAttrib rows, in the trace state, then sets a one-point data vector. SetupIqMeasTrace
 * sets the IQ trace's axes and display hints and ends by calling SetupMarkerLabel, which picks the
 * LTE or NB-IoT label set from IsNBIoTCarriers[ccIndex]. UpdateIqMeasTrace and
 * UpdateDerotatedIqMeasTrace choose which output array to draw, then either clear the trace or
 * pass the array to UpdateIqMeasTraceCore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AgtVsaDataLib;
using Agilent.Common.MemoryManager;
using Agilent.Vsa.Util;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Measurements.LteAdvEvmCommon;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.LteAdvEvm {
    public partial class TraceDataHelper {
        /// <summary>
        /// Fills the summary table row by row through the running index summaryRow, starting at 1;
        /// every value write post-increments it, so a row's meaning depends only on how many rows
        /// were written before it. Some rows are conditional: a data-only EVM row when
        /// nbiotUseDataBurstAnalysis is set, five reference-signal power rows on downlink, and
        /// either a cell-ID pair (downlink) or a preamble and in-band emission block (uplink) at
        /// the end. Adding, removing or reordering any row shifts the index of every later row.
        /// </summary>
        public void UpdateErrorSummaryTraceNBIoT(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex) {
            // The per-carrier settings are looked up by the carrier's entry in LteAdvParamSet, so
            // ccIndex must be a valid index into that table and into IsNBIoTCarriers.
            var dataDictionaryCC = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            // When true, each EVM percentage is shown in dB as 20·log10(percent/100); for example,
            // 1.5 % EVM becomes 20·log10(0.015) ≈ -36.5 dB.
            var logTerms = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEReportEvmInDb").Value;
            // Used only to choose between a symbol-group and a slot label for the in-band emission
            // location in the pass branch.
            var nbiotPRACHActive = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active").Value;
            // Chooses between the downlink blocks (reference-signal powers and cell ID) and the
            // uplink blocks (preamble index and in-band emissions).
            var isDownlink = IsDownlink(bebopParam);
            // Scales only the frequency error row.
            var timeScaleFactor = dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTETimeScaleFactor").Value;
            // Used only to decide whether the I/Q impairment rows are suppressed on multi-port
            // downlink.
            var numAntPort = NumberOfAntennaPort(bebopParam, ccIndex);
            var cpLengthModeRead = SafegetBebopParamOutput<int>(bebopParam, "lteCpLengthMode", ccIndex);
            var cpLengthModeExtended = (cpLengthModeRead == 1);
            float[] dataArray = null;
            var bFinal = true;
            var traceDataVec = trace.DataVector;
            var traceState = trace.DataState;

            traceState["TrcLedBits"] = 0x0020;  // LD_SUM

            // Row indices are 1-based. For example, an uplink carrier without data-burst analysis
            // writes rows 1 to 22: EVM RMS 1–2, EVM peak 3–5, reference EVM 6, power 7, frequency
            // error through time skew 8–17, preamble index 18 and in-band emissions 19–22.
            var summaryRow = 1;
            // rndVal is reused for each double result; every (double) cast on the object requires
            // the stored value to be a boxed double.
            var rndVal = (double) bebopOutput["fofdmEVM"];
            var cellIdModeRead = 0;
            var cellIdGroup = 0;

            // EVM RMS
            if (double.IsNaN(rndVal)) {
                // NaN still writes two placeholder rows, one for the value and one for the EVM
                // window, so every later row keeps its index.
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = (logTerms) ? (20.0 * System.Math.Log10(rndVal / (double) 100)) : rndVal;

                // The reported window flag is cast to int and stored in rndVal; 1, 2 and 3 select
                // fixed window labels, and any other value falls back to the symbol timing
                // adjustment read from bebopParam.
                rndVal = (int) bebopOutput["lteReportedEvmSymTimeAdj"];
                // MathUtil.IsDoubleEqual is used because rndVal is a double even though the flag
                // was read as an int.
                if (MathUtil.IsDoubleEqual(rndVal, 1)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "EVM Window Start";
                } else if (MathUtil.IsDoubleEqual(rndVal, 2)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "EVM Window End";
                } else if (MathUtil.IsDoubleEqual(rndVal, 3)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "EVM Window Center";
                } else {
                    rndVal = SafegetBebopParamOutput<double>(bebopParam, "fofdmSymTimeAdj", ccIndex);
                    // For example, a fofdmSymTimeAdj of 50 is formatted as "50 % of FFT".
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = string.Format("{0:G} % of FFT", rndVal);
                }
            }

            // EVM Peak
            rndVal = (double) bebopOutput["fofdmEVMPk"];
            // Peak EVM takes three rows: the value, then the raw peak indices from fofdmEVMPkIdx
            // and fofdmEVMSubcarPkIdx; NaN fills all three with "---" to keep the row count fixed.
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = (logTerms) ? (20.0 * System.Math.Log10(rndVal / (double) 100)) : rndVal;
                // The peak indices are stored as the objects found in bebopOutput, with no
                // conversion or NaN check of their own.
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = bebopOutput["fofdmEVMPkIdx"];
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = bebopOutput["fofdmEVMSubcarPkIdx"];
            }

            // Data Only EVM RMS
            if ((bool) bebopParam["nbiotUseDataBurstAnalysis"]) {
                // This row exists only when data-burst analysis is on, so enabling that option
                // moves every later row down by one.
                rndVal = (double) bebopOutput["fofdmDataEVM"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] =
                        (logTerms) ? (20.0 * System.Math.Log10(rndVal / (double) 100)) : rndVal;
                }
            }

            // reference Vector EVM
            rndVal = (double) bebopOutput["fofdmPilotEVM"];
            // Reference-vector EVM uses the same percent-or-dB rule as the other EVM rows.
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] =
                    (logTerms) ? (20.0 * System.Math.Log10(rndVal / (double) 100)) : rndVal;
            }

            // TX power
            rndVal = (double) bebopOutput["ltePowerInTimeDomain"];
            // Power is written as read, with no dB conversion.
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // TX RSxx
            if (isDownlink) {
                // Downlink only: five rows in the fixed order RSTP, OSTP, RSRP, RSSI, RSRQ, each
                // showing "---" on NaN. Uplink writes none of them, so the rows after this block
                // sit five indices lower on uplink.
                rndVal = (double) bebopOutput["lteRSTP"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
                }

                rndVal = (double) bebopOutput["lteOSTP"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
                }

                rndVal = (double) bebopOutput["lteRSRP"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
                }

                rndVal = (double) bebopOutput["lteRSSI"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
                }

                rndVal = (double) bebopOutput["lteRSRQ"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
                }
            }

            // TX Freq Error
            rndVal = (double) bebopOutput["fofdmFreqErr"];
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                // For example, a raw error of 10 with a DemodLTETimeScaleFactor of 2 displays as
                // 20.
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal * timeScaleFactor;
            }

            // Sync corr
            rndVal = (double) bebopOutput["fofdmSyncCorr"];
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Sync type
            // Sync type for NBIOT is always valid now
            cellIdModeRead = SafegetBebopParamOutput<int>(bebopParam, "nbiotSyncType", ccIndex);
            // This row has no NaN check; the value is always formatted by
            // ResultHelper.SyncTypeFormatFunc together with this carrier's NB-IoT flag.
            traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = ResultHelper.SyncTypeFormatFunc(cellIdModeRead, IsNBIoTCarriers[ccIndex]);

            // CP phase
            rndVal = (double) bebopOutput["fofdmCPE"];
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Symbol clock error
            rndVal = (double) bebopOutput["fofdmSymClkErr"];
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Timing of demod start
            rndVal = (double) bebopOutput["fofdmPreDemodStart"];
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Correction Results
            var bAntSimoActive = isDownlink && (numAntPort > 1);

            // Enhanced Power Cal Results - I/Q Offset
            rndVal = (double) bebopOutput["fofdmIQOffset"];
            // The I/Q offset row depends only on NaN, so it stays visible when the three rows
            // below are suppressed.
            if (double.IsNaN(rndVal)) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Enhanced Power Cal Results - I/Q Gain Imbalance
            rndVal = (double) bebopOutput["fofdmIQGainImb"];
            // On downlink with more than one antenna port (bAntSimoActive), gain imbalance,
            // quadrature error and time skew all show "---" even when the value is a number.
            if (double.IsNaN(rndVal) || bAntSimoActive) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Enhanced Power Cal Results - I/Q Quadrature Error
            rndVal = (double) bebopOutput["fofdmIQQuadErr"];
            if (double.IsNaN(rndVal) || bAntSimoActive) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // Enhanced Power Cal Results - I/Q Time Skew
            rndVal = (double) bebopOutput["fofdmIQTimingSkew"];
            if (double.IsNaN(rndVal) || bAntSimoActive) {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
            } else {
                traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = rndVal;
            }

            // NB IoT DL or UL specific summary items
            if (isDownlink) {
                // "NCellID" | "NCellID group"
                cellIdModeRead = SafegetBebopParamOutput<int>(bebopParam, "nbiotCellIdMode", ccIndex);
                // Cell ID mode 1 is treated as auto and adds an " (auto)" suffix to both cell-ID
                // rows.
                var cellIdModeAuto = (cellIdModeRead == 1);

                // A boxed double in nbiotDetNcellId marks that no cell ID is available; any other
                // value must be a boxed int for the casts below. For example, a detected 12 shows
                // "12 (auto)" in auto mode and "12" otherwise.
                if (bebopOutput["nbiotDetNcellId"].GetType() == typeof(double)) {
                    // NaN
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = cellIdModeAuto
                        ? string.Format("{0:D} (auto)", (int) bebopOutput["nbiotDetNcellId"])
                        : ((int) bebopOutput["nbiotDetNcellId"]).ToString();
                }

                // The group value is read as a double; NaN shows "--- (auto)" in either mode.
                // Otherwise the value is formatted by ResultHelper.CellIdGroupSectorFormatFunc
                // with the same auto-suffix rule as the cell ID.
                rndVal = (double) bebopOutput["nbiotDetNCellIdGroup"];
                if (double.IsNaN(rndVal)) {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "--- (auto)";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = cellIdModeAuto
                        ? string.Format("{0} (auto)", ResultHelper.CellIdGroupSectorFormatFunc(rndVal))
                        : ResultHelper.CellIdGroupSectorFormatFunc(rndVal);
                }
            } else {
                // PRACH Preamble Result
                var nbiotSingleToneRUResult = bebopOutput["nbiotSingleToneRUIndex"];
                // Uses the same boxed-type test as the cell ID: a double means there is no index
                // to show; anything else is cast to int and printed in decimal.
                if (nbiotSingleToneRUResult.GetType() == typeof(double)) {
                    // NaN
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                } else {
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = string.Format("{0:D}", (int) bebopOutput["nbiotSingleToneRUIndex"]);
                }

                // In-band Emissions Results
                var inBandEmissionPassFail = (int) bebopOutput["InBandEmissionPassFail"];
                var inBandEmissionSlot = 0;
                var inBandEmissionRB = 0;
                // Only 0 counts as pass; any other value takes the fail branch. Both branches
                // write four rows (result, margin, location and subcarrier), so the total row
                // count is the same either way.
                if (inBandEmissionPassFail == 0) {

                    // Each attribute is written at summaryRow before the value write increments
                    // it, so an attribute and its value always share one index.
                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "\u0007\u0008In-band Emissions Result,,0,7,6,1";
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "PASS";
                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "  - Narrowest pass margin,dB,0,0,6,1";
                    // In the pass branch the margin row is labelled as the narrowest pass margin;
                    // the fail branch reads the same InBandEmissionMargin key but labels it as the
                    // widest fail margin.
                    var nbiotSignalShapingPassMargin = (double) bebopOutput["InBandEmissionMargin"];
                    if (double.IsNaN(nbiotSignalShapingPassMargin)) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = nbiotSignalShapingPassMargin;
                    }

                    // The location label names a symbol group when NPRACH analysis is active and a
                    // slot otherwise.
                    string measDomainString = nbiotPRACHActive ? "SymGroup" : "Slot";                    
                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "Margin at," + "at " + measDomainString + " ,0,10,6,2";
                    inBandEmissionSlot = (int) bebopOutput["InBandEmissionSlot"];
                    // A value of -999 in InBandEmissionSlot is displayed as "---"; any other value
                    // is written as the int.
                    if (inBandEmissionSlot == -999) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = inBandEmissionSlot;
                    }

                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "Margin at,subcarrier,0,3,6,2";
                    inBandEmissionRB = (int) bebopOutput["InBandEmissionRB"];
                    // InBandEmissionRB follows the same rule: -999 shows "---", and any other
                    // value is written as is.
                    if (inBandEmissionRB == -999) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = inBandEmissionRB;
                    }
                } else {
                    // Fail - Highlighted
                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "\u0007\u0008In-band Emissions Result,,0,7,10,1";
                    // The fail rows keep the pass layout but use 10 instead of 6 in the fifth
                    // field of each attribute string.
                    traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "FAIL";
                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "  - Widest fail margin,dB,0,0,10,1";
                    var nbiotSignalShapingFailMargin = (double) bebopOutput["InBandEmissionMargin"];
                    if (double.IsNaN(nbiotSignalShapingFailMargin)) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = nbiotSignalShapingFailMargin;
                    }

                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "Margin at,at Slot,0,10,10,2";
                    inBandEmissionSlot = (int) bebopOutput["InBandEmissionSlot"];
                    if (inBandEmissionSlot == -999) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = inBandEmissionSlot;
                    }

                    traceState[traceState.get_SubKey("SummaryValueAttrib", "Idx", summaryRow)] = "Margin at,subcarrier,0,3,10,2";
                    inBandEmissionRB = (int) bebopOutput["InBandEmissionRB"];
                    if (inBandEmissionRB == -999) {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = "---";
                    } else {
                        traceState[traceState.get_SubKey("SummaryValue", "Idx", summaryRow++)] = inBandEmissionRB;
                    }
                }
            }

            // The summary values live in the trace state; the data vector gets one placeholder
            // point made of two zero floats, so theLen is 2/2 = 1 and final is bFinal, which is
            // always true here.
            dataArray = new float[2];
            dataArray[0] = 0;
            dataArray[1] = 0;
            traceDataVec.DataSet(theXY: 4, theLen: dataArray.Length / 2, final: bFinal);
            traceDataVec.DataCopy = dataArray;
        }
                       
        /// <summary>
        /// Sets up the IQ trace as a segmented frequency-domain display: each segment holds one
        /// point per occupied subcarrier, SubcarrierSpacing apart, and successive segments are one
        /// SymbolTime apart. It writes only trace state and marker labels, no samples, and it ends
        /// by registering the labels through SetupMarkerLabel with an empty trace name.
        /// </summary>
        public void SetupIqMeasTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopParam, int ccIndex) {
            var dataDictionaryCC = dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]);
            var isDownlink = IsDownlink(bebopParam);
            var useRelPower = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEUseRelPowerLvls").Value;
            var nonBebopParam = _nonBebopParams[ccIndex];
            var carrierInfo = ExtractCarrierInfo(dataDictionary, bebopParam, ccIndex);
            var symbolsCount = carrierInfo.SubcarrierOccupied;
            // Centres the occupied subcarriers on CenterFreq. For example, with 12 occupied
            // subcarriers at 15 kHz spacing, the first point is 15000·11/2 = 82.5 kHz below the
            // centre.
            var startFreq = carrierInfo.CenterFreq - carrierInfo.SubcarrierSpacing * (symbolsCount - 1) / 2;
            var traceDataVec = trace.DataVector;
            var traceState = trace.DataState;

            traceState["TrcLedBits"] = 0x0020; // LD_SUM
            // Removing these keys clears any valid-frequency limits already present in the state.
            traceState.Remove("FreqValidMin");
            traceState.Remove("FreqValidMax");
            traceState["AliasedData"] = false;

            traceState["ResBW"] = carrierInfo.SubcarrierSpacing; // symbol's equivalent noise bandwidth (ENBW)
            // XDelta equals the subcarrier spacing, so adjacent points on the X axis are adjacent
            // subcarriers.
            traceState["XDelta"] = carrierInfo.SubcarrierSpacing;
            traceState["XDomain"] = (short) XDOMAIN.XDOMAIN_FREQ;
            traceState["XUnit"] = UnitString.Hertz;
            // This empty Y unit is provisional; the useRelPower branch below sets the final value.
            traceState["YUnit"] = ""; // dimension-less quantity
            traceState["XStart"] = startFreq;
            traceState["XCenterHackDisable"] = true;
            traceState["XSegmentDelta"] = carrierInfo.SymbolTime;
            traceState["XSegmentDomain"] = (short) XDOMAIN.XDOMAIN_TIME;
            // The segment length equals the number of occupied subcarriers, so each symbol time
            // contributes one full row of subcarrier points.
            traceState["XSegmentLen"] = symbolsCount;
            traceState["XSegmentUnit"] = UnitString.Seconds;
            traceState["Avg2DType"] = (short) Avg2DType.AVG2DTYPE_VECTOR;
            traceState.Remove("ZeroPadding");
            traceState["DemodAttrib"] = true; // enable 2D IQ
            traceState.Remove("ZeroPadding");
            var prachAnalysisActive = IsPrachAnalysis(bebopParam, ccIndex);
            // On downlink the per-slot flag is removed; for non-NB-IoT uplink with PRACH analysis
            // it is set true. In every other case (NB-IoT uplink, or LTE uplink without PRACH) the
            // key keeps whatever value it already had.
            if (isDownlink) {
                traceState.Remove("DemodLTEXAxisSubframeTraces"); // Per slot traces not displayed
            }else if(!IsNBIoTCarriers[ccIndex] && prachAnalysisActive) {
                traceState["DemodLTEXAxisSubframeTraces"] = true; // Per slot traces are displayed for "Demod Meas IQ"
            }

            // With zero bits per symbol and one output point per symbol, each subcarrier-symbol
            // pair becomes one scatter point.
            traceState["DemodBitsPerSymbol"] = 0; // 0 modulation (scatter plot)
            traceState["DemodOutPtsPerSym"] = 1; // 1 sampels per symbol
            traceState["XEyeLength"] = 2.0;
            traceState["DemodOFDMSubcarDelt"] = 1;
            // Subcarrier numbering starts half the occupied count below zero and steps by
            // DemodOFDMSubcarDelt, for example from -6 when 12 subcarriers are occupied.
            traceState["DemodOFDMSubcarStrt"] = -carrierInfo.SubcarrierOccupied / 2;
            traceState["DemodType"] = 0xffff;
            traceState["PowerData"] = false;
            traceState["DataOverload"] = false;
            traceState["DataRealTime"] = true;
            traceState["InputRange"] = 1;
            // Relative power levels keep the Y axis dimensionless; absolute levels switch it to
            // volts.
            if (useRelPower) {
                // "dB" in string resource file is controlled by list diff, need to use alternative
                traceState["YUnit"] = ""; // dimension-less quantity
            } else {
                traceState["YUnit"] = UnitString.Volts;
            }

            // A display range of ±1.5 leaves room around unit-scaled constellation points.
            traceState["TraceHintYMax"] = 1.5; // set the range of the symbol's display
            traceState["TraceHintYMin"] = -1.5;
            traceState["MeasData"] = false; // disable averaging
            traceState["TraceHintYCoord"] = (short) CoordinateType.ON_ERROR_VEC;
            traceState["TraceHintYRefPos"] = 0.5;
            traceState["TraceHintYOnlySyms"] = true;
            traceState.Remove("DemodLTENoVerticalLine"); // no need to enable vertical line since it is 1 sample per symbol
            // Set up the marker labelws
            SetupMarkerLabel(dataDictionaryCC, isDownlink, bebopParam, nonBebopParam, traceState, ccIndex);            
        }

        /// <summary>
        /// Dispatches on IsNBIoTCarriers[ccIndx] to the LTE or NB-IoT label set. traceName, empty
        /// by default, is passed through and changes only the labels at index 9 and 15 (LTE) or
        /// index 15 (NB-IoT).
        /// </summary>
        private void SetupMarkerLabel(IDataDictionary dataDictionaryCC, bool isDownlink, IDictionary bebopParam, IDictionary nonbebopParam, AgtVsaDataLib.IState state, int ccIndx, string traceName = "") {
            if (!IsNBIoTCarriers[ccIndx]) {
                SetupMarkerLabelLte(dataDictionaryCC, isDownlink, bebopParam, nonbebopParam, state, traceName);
                return;
            }
            SetupMarkerLabelNBIoT(dataDictionaryCC, isDownlink, bebopParam, nonbebopParam, state, traceName);
        }
        
        // LTE marker label
        private void SetupMarkerLabelLte(IDataDictionary dataDictionaryCC, bool isDownlink, IDictionary bebopParam, IDictionary nonbebopParam, AgtVsaDataLib.IState state, string traceName = "") {
            // Every option under Display->Waveform, set up what and the how many labels
            // By default, they all have marker avaialbe

            string thisSubKey = state.get_SubKey("DataLabel", "Idx", 4);
            // Each label is written under DataLabel at a fixed index and then marked with
            // set_Mark; the index identifies the slot, and a later write to the same index
            // replaces the earlier text. Most labels here pick a downlink or an uplink channel
            // name.
            state[thisSubKey] = isDownlink ? "P-SS" : "PUCCH DM-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 6);
            state[thisSubKey] = isDownlink ? "S-SS" : "PRACH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 7);
            state[thisSubKey] = isDownlink ? "PBCH" : "SRS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 13);
            state[thisSubKey] = "PCFICH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 11);
            state[thisSubKey] = "PHICH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 5);
            state[thisSubKey] = "P-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 14);
            state[thisSubKey] = "MBSFN-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 17);
            state[thisSubKey] = "PMCH";
            state.set_Mark(thisSubKey, true);
            
            thisSubKey = state.get_SubKey("DataLabel", "Idx", 9);
            // string.Compare returns 0 only on an exact match, so only the two RB error-magnitude
            // trace names get "RS" on downlink. Every other name, including the empty default,
            // gets "C-RS", and uplink gets "PUSCH DM-RS" in both cases.
            if (0 == string.Compare(traceName, "Layer RB Error Mag Time1") || 0 == string.Compare(traceName, "Demod RB Error Mag Time1")) {
                state[thisSubKey] = isDownlink ? "RS" : "PUSCH DM-RS";
            } else {
                state[thisSubKey] = isDownlink ? "C-RS" : "PUSCH DM-RS";
            }
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 12);
            state[thisSubKey] = "UE-specific RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 8);
            state[thisSubKey] = isDownlink ? "PDCCH" : "PUCCH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 4);
            state[thisSubKey] = isDownlink ? "P-SS" : "PUCCH DM-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 16);
            state[thisSubKey] = "Non-alloc";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 20);
            state[thisSubKey] = "DC";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 21);
            state[thisSubKey] = "RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 35);
            state[thisSubKey] = "MPDCCH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 36);
            state[thisSubKey] = "MPDCCH-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 15);
            // Only these four exact RB trace names get "Composite"; any other name, including the
            // empty default, gets "Length".
            if (0 == string.Compare(traceName, "Layer RB Power Spectrum1") || 0 == string.Compare(traceName, "Demod RB Power Spectrum1") || 0 == string.Compare(traceName, "Layer RB Error Mag Time1") || 0 == string.Compare(traceName, "Demod RB Error Mag Time1")) {
                // composite trace label
                state[thisSubKey] = "Composite";
            } else {
                // symbol or resource element trace label
                state[thisSubKey] = "Length";
            }
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 18);
            state[thisSubKey] = "CSI-RS";
            state.set_Mark(thisSubKey, true);

            // Register User Data burst which is eanbled or 64 QAM only
            float[] lteUserV = null;
            
            // rbAutoDetMode defaults to 2 when bebopParam has no lteRbAutoDetectMode key; only the
            // value 3 turns on multiUeAutoMode, which affects downlink naming alone.
            var autoDetRBmap = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
            var rbAutoDetMode = (int) 2;
            if (bebopParam.Contains("lteRbAutoDetectMode")) {
                rbAutoDetMode = (int) bebopParam["lteRbAutoDetectMode"];
            }

            var multiUeAutoMode = (rbAutoDetMode == 3);
            // Only the length of lteUserV matters: it sets how many user labels are written,
            // starting at index 34. With auto detection on, downlink takes its vector from the
            // non-bebop parameters and uplink uses a fixed four-entry vector, so uplink gets
            // labels 34 to 37.
            if (autoDetRBmap) {
                // Auto RB Detect is enabled, DL and UL different behaviour           
                lteUserV = isDownlink ? (float[]) nonbebopParam["lteDataBurstEnabledV"] : new[] {1.0f, 1.0f, 1.0f, 1.0f}; 
            } else {
                // Auto RB Detect is Auto(disabled), DL and UL same behaviour
                lteUserV = (float[]) nonbebopParam["LocalLteUserEnbaledV"];            
            }

            // A null vector writes no user labels. Because this loop runs after the MPDCCH labels,
            // a vector with two or more entries replaces index 35, and one with three or more also
            // replaces index 36. UserNames and AutoUserNames must have at least as many entries as
            // lteUserV.
            if (lteUserV != null) {
                for (var i = 0; i < lteUserV.Length; i++) {
                    thisSubKey = state.get_SubKey("DataLabel", "Idx", 34 + i);
                    if (isDownlink) {
                        // For example, downlink with auto detection on, mode 2 and three entries
                        // gives "PDSCH_" plus AutoUserNames[0], [1] and [2] at indices 34–36; in
                        // mode 3, or with auto detection off, UserNames supplies the suffixes
                        // instead.
                        state[thisSubKey] = ((multiUeAutoMode || !autoDetRBmap) ? "PDSCH_" + UserNames[i] : "PDSCH_" + AutoUserNames[i]);
                    } else {
                        // On uplink the auto-detect mode is ignored: AutoUserNames is used
                        // whenever auto detection is on.
                        state[thisSubKey] = (autoDetRBmap ? "PUSCH_" + AutoUserNames[i] : "PUSCH_" + UserNames[i]);
                    }
                    state.set_Mark(thisSubKey, true);
                }
            }
        }

        // NBIoT marker label
        // NBIoT only supports user 0
        private void SetupMarkerLabelNBIoT(IDataDictionary dataDictionaryCC, bool isDownlink, IDictionary bebopParam, IDictionary nonbebopParam, AgtVsaDataLib.IState state, string traceName = "") {
            // Every option under Display->Waveform, set up what and the how many labels
            // By default, they all have marker avaialbe

            string thisSubKey = state.get_SubKey("DataLabel", "Idx", 4);
            // Follows the LTE scheme with NB-IoT channel names and fewer indices; index 7 is NPBCH
            // in both directions.
            state[thisSubKey] = isDownlink ? "NPSS" : "NPUCCH DM-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 6);
            state[thisSubKey] = isDownlink ? "NSSS" : "NPRACH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 7);
            state[thisSubKey] = "NPBCH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 9);
            state[thisSubKey] = isDownlink ? "NRS" : "NPUSCH DM-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 8);
            state[thisSubKey] = isDownlink ? "NPDCCH" : "NPUCCH";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 4);
            state[thisSubKey] = isDownlink ? "NPSS" : "NPUCCH DM-RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 16);
            state[thisSubKey] = "Non-alloc";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 20);
            state[thisSubKey] = "DC";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 21);
            state[thisSubKey] = "RS";
            state.set_Mark(thisSubKey, true);

            thisSubKey = state.get_SubKey("DataLabel", "Idx", 15);
            // Uses the same trace-name rule as the LTE set; here this is the only label that
            // depends on traceName.
            if (0 == string.Compare(traceName, "Layer RB Power Spectrum1") || 0 == string.Compare(traceName, "Demod RB Power Spectrum1") || 0 == string.Compare(traceName, "Layer RB Error Mag Time1") || 0 == string.Compare(traceName, "Demod RB Error Mag Time1")) {
                // composite trace label
                state[thisSubKey] = "Composite";
            } else {
                // symbol or resource element trace label
                state[thisSubKey] = "Length";
            }
            state.set_Mark(thisSubKey, true);

            // Register User Data burst which is eanbled or 64 QAM only
            float[] lteUserV = null;

            // The default of 2 and the meaning of mode 3 are the same as in the LTE label set.
            var autoDetRBmap = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
            var rbAutoDetMode = (int)2;
            if (bebopParam.Contains("lteRbAutoDetectMode")) {
                rbAutoDetMode = (int)bebopParam["lteRbAutoDetectMode"];
            }

            var multiUeAutoMode = (rbAutoDetMode == 3);
            // With auto detection on, uplink uses a one-entry vector, so only index 34 gets a user
            // label. With it off, the vector comes from bebopParam's nbiotEVMIncludeUserV instead
            // of the non-bebop parameters used by the LTE set.
            if (autoDetRBmap) {
                // Auto RB Detect is enabled, DL and UL different behaviour           
                lteUserV = isDownlink ? (float[])nonbebopParam["nbiotDataBurstEnabledV"] : new[] { 1.0f };
            } else {
                // Auto RB Detect is Auto(disabled), DL and UL same behaviour
                lteUserV = (float[])bebopParam["nbiotEVMIncludeUserV"];
            }

            if (lteUserV != null) {
                for (var i = 0; i < lteUserV.Length; i++) {
                    thisSubKey = state.get_SubKey("DataLabel", "Idx", 34 + i);
                    if (isDownlink) {
                        // Downlink naming follows the LTE rule: UserNames in multi-UE auto mode or
                        // with auto detection off, AutoUserNames otherwise, each prefixed with
                        // "NPDSCH_".
                        state[thisSubKey] = ((multiUeAutoMode || !autoDetRBmap) ? "NPDSCH_" + UserNames[i] : "NPDSCH_" + AutoUserNames[i]);
                    } else {
                        state[thisSubKey] = (autoDetRBmap ? "NPUSCH_" + AutoUserNames[i] : "NPUSCH_" + UserNames[i]);
                    }
                    state.set_Mark(thisSubKey, true);
                }
            }
        }

        /// <summary>
        /// Chooses the layer-0 symbol array to plot. Uplink without PRACH analysis uses the IDFT
        /// output (nbiotMeasIdftLayer0V or lteMeasIdftLayer0V); downlink or PRACH uses
        /// nbiotMeasLayer0V or fofdmMeasV. The PRACH flag comes from DemodNBIoT_PRACH_Active for
        /// NB-IoT carriers and from IsPrachAnalysis for the others.
        /// </summary>
        public void UpdateIqMeasTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex) {
            var isDownlink = IsDownlink(bebopParam);
            var prachAnalysisActive = false;
            ArraySegmentEx<float> iqMeasArr = null;
            if (IsNBIoTCarriers[ccIndex]) {
                // NB IoT
                var dataDictionaryCC = dataDictionary[LteAdvEvmNameStrings.LteAdvParamSet[ccIndex]] as IDataDictionary;
                prachAnalysisActive = dataDictionaryCC.SafeGet<IBooleanParameter>("DemodNBIoT_PRACH_Active").Value;
               
                if (!isDownlink && !prachAnalysisActive) {
                    // IDFT NPRACH analysis
                    iqMeasArr = (ArraySegmentEx<float>) bebopOutput["nbiotMeasIdftLayer0V"];
                }else {
                    // Demod DL or NFAPP - NPRACH
                    iqMeasArr = (ArraySegmentEx<float>) bebopOutput["nbiotMeasLayer0V"];
                }
            } else {
                prachAnalysisActive = IsPrachAnalysis(bebopParam, ccIndex);
                if (!isDownlink && !prachAnalysisActive) {
                    // IDFT PUSCH Analysis
                    iqMeasArr = (ArraySegmentEx<float>) bebopOutput["lteMeasIdftLayer0V"];
                } else {
                    // Demod DL or PUCCH/PUSCH or PRACH
                    // Following columnPrecodeBF, this is always 12 symbols per resource block
                    iqMeasArr = (ArraySegmentEx<float>) bebopOutput["fofdmMeasV"];
                }
            }
                        
            // A null or empty array clears the trace and returns, so UpdateIqMeasTraceCore only
            // receives arrays with at least one element.
            if (iqMeasArr == null || iqMeasArr.Length < 1) {
                ClearTrace(trace);
                return;
            }

            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, iqMeasArr);
        }

        /// <summary>
        /// Draws the derotated IDFT symbols, which this method reads only for NB-IoT uplink; LTE
        /// carriers and NB-IoT downlink clear the trace and return.
        /// </summary>
        public void UpdateDerotatedIqMeasTrace(ITraceView trace, IDataDictionary dataDictionary, IDictionary bebopOutput, IDictionary bebopParam, int ccIndex) {
            // not applicable for lte
            var isDownlink = IsDownlink(bebopParam);
            if (!IsNBIoTCarriers[ccIndex] || isDownlink) {
                ClearTrace(trace);
                return;
            }

            // extract bebop result of derotated symbol for NB IoT carriers                         
            ArraySegmentEx<float> derotatedIqMeasArr = (ArraySegmentEx<float>) bebopOutput["nbiotMeasDeRotIdftLayer0V"];
            // Uses the same null-or-empty guard as UpdateIqMeasTrace, clearing the trace instead
            // of drawing.
            if (derotatedIqMeasArr == null || derotatedIqMeasArr.Length < 1) {
                ClearTrace(trace);
                return;
            }

            // Unlike UpdateIqMeasTrace, this call passes the trace name "Demod Derotated IQ Meas1"
            // to the shared core routine.
            UpdateIqMeasTraceCore(trace, dataDictionary, bebopOutput, bebopParam, ccIndex, derotatedIqMeasArr, "Demod Derotated IQ Meas1");
        }

    }
}
