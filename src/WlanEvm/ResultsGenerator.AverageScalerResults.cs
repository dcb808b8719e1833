/*
 * Merges the scalar results of one measured burst into a caller-owned table of named running
 * statistics. Each metric gets a peak entry (Max, AbsMax or, for carrier suppression, Min) and an
 * averaged entry. Keys are created on first use and persist across calls, so the same dictionary
 * must be passed for every capture of one averaging run, while m_averageCounter supplies the count
 * that weights each fold. Which metrics are touched depends on m_radioStd, the HE trigger-based
 * mode and the input port, so the key set differs between standards. A result equal to
 * ErrorCode.DBL_NON_4AMBLE_BURST replaces both entries of its metric, and removeCounter reports an
 * invalid RMS EVM back to the caller.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using BriroDor.MacUtilities;


namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Perform measurements, outputing one of more traces
    /// </summary>
    public partial class ResultsGenerator
    {
        /// <summary>
        /// Folds one capture's scalar results into avgTable. Each metric keeps a running "Max"
        /// entry and a running "Avg" entry, both built from m_averageCounter. A result equal to
        /// ErrorCode.DBL_NON_4AMBLE_BURST is never averaged in; it overwrites both entries with
        /// that sentinel. The next valid capture then resets the sentinel to 0.0 before averaging,
        /// so one invalid burst discards the history of that metric.
        /// </summary>
        protected virtual void AverageScalerResults(double[] scalerResults, Dictionary<string, double> avgTable, double currentFreq, out bool removeCounter)
        {
            // Only an invalid RMS EVM sets this to true. Invalid results for other metrics replace
            // their entries with the sentinel but leave removeCounter false.
            removeCounter = false;
            // averageCount is read once and passed unchanged to every Averaging call below, so all
            // metrics of one capture are folded with the same weight. Nothing in this method
            // advances m_averageCounter or takes back an increment, even when removeCounter comes
            // back true.
            int averageCount = m_averageCounter.Value;
            // The caller's frequency is used as given; no unit scaling happens here. The ppm
            // conversion below divides by it, so a zero value gives an infinite or NaN ppm result.
            double freqMHz = currentFreq ;

            //////////////////
            // RMS EVM in dB
            //////////////////
            if (!avgTable.ContainsKey(NameStrings.RmsEvmMax))
            {
                // Every entry is created on first use with 0.0. The indexers below read each key
                // before writing it, so these ContainsKey/Add pairs must stay ahead of the reads
                // or a KeyNotFoundException follows.
                avgTable.Add(NameStrings.RmsEvmMax, 0.0);
            }
            // Max and Avg keys are checked separately, so a table that holds only one of them
            // still ends up with both. A key that already exists keeps its stored value, and that
            // stored value is what carries the running statistics from one call to the next.
            if (!avgTable.ContainsKey(NameStrings.RmsEvmAvg))
            {
                avgTable.Add(NameStrings.RmsEvmAvg, 0.0);
            }
            // Every slot is addressed by casting a ResultsCalc.SEM_OFFSET_NUMBER member to int, so
            // scalerResults must be long enough for every slot read in this call, including
            // SEM_OFFSET_NUMBER_TWO80M. A short array throws IndexOutOfRangeException part way
            // through, which leaves the metrics already processed updated and the rest untouched.
            double currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSEVM];
            //When user selected full count number, the averaged time may be less than 3, so EVM is -999
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                // The Max entry is not reset from the sentinel first. After an invalid burst, the
                // previous value passed in here is the sentinel itself, and the result depends on
                // how Averaging treats it.
                avgTable[NameStrings.RmsEvmMax] = Averaging.DoAverage(
                    currentResult,
                    avgTable[NameStrings.RmsEvmMax],
                    averageCount,
                    Averaging.AverageType.Maximum);
                // Non-11b EVM is averaged with DoAveragedBByPct, the dB-aware average. 11b falls
                // back to the plain scalar DoAverage. The two paths must not be swapped, or the
                // averaged EVM units change.
                if (m_radioStd.Value != WLANRadioStandard.N11b)
                {
                    // This resets the sentinel so it is never mixed into the new average. Without
                    // it, one earlier invalid burst would drag every later average toward the
                    // sentinel value.
                    if (avgTable[NameStrings.RmsEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsEvmAvg] = 0.0; }
                    // The line above clears the sentinel, so the previous average passed in here
                    // is never the sentinel. On the first valid burst after an invalid one, the
                    // fold starts from 0.0 but still uses the current averageCount, not a
                    // restarted count.
                    avgTable[NameStrings.RmsEvmAvg] = Averaging.DoAveragedBByPct(
                        currentResult,
                        avgTable[NameStrings.RmsEvmAvg],
                        averageCount,
                        Averaging.AverageType.Scalar);
                }
                else
                {
                    // This clearing must stay ahead of the DoAverage call on the next line,
                    // because that call reads the previous Avg value as its second argument.
                    if (avgTable[NameStrings.RmsEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsEvmAvg] = 0.0; }
                    avgTable[NameStrings.RmsEvmAvg] = Averaging.DoAverage(currentResult,avgTable[NameStrings.RmsEvmAvg],averageCount,Averaging.AverageType.Scalar);
                }
            }
            else
            {
                // An invalid RMS EVM flags the whole capture through removeCounter, presumably so
                // the caller does not count it. Both entries show the sentinel until the next
                // valid burst.
                avgTable[NameStrings.RmsEvmMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.RmsEvmAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                // removeCounter is only ever raised in this method, never cleared again. The
                // remaining metrics are still folded into avgTable in this same call, so a capture
                // the caller discards can still have moved the peak, pilot, data, power and
                // impairment entries.
                removeCounter = true;
            }

            /////////////////
            // Peak EVM in dB
            /////////////////
            if (!avgTable.ContainsKey(NameStrings.PeakEvmMax))
            {
                avgTable.Add(NameStrings.PeakEvmMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.PeakEvmAvg))
            {
                avgTable.Add(NameStrings.PeakEvmAvg, 0.0);
            }
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKEVM];
            //When user selected full count number, the averaged time may be less than 3, so EVM is -999
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                // The PeakEvmMax written here is what the index block after this section compares
                // against. That block depends on this fold having already run in the same call.
                avgTable[NameStrings.PeakEvmMax] = Averaging.DoAverage(
                    currentResult,
                    avgTable[NameStrings.PeakEvmMax],
                    averageCount,
                    Averaging.AverageType.Maximum);
                if (m_radioStd.Value != WLANRadioStandard.N11b)
                {
                    if (avgTable[NameStrings.PeakEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakEvmAvg] = 0.0; }
                    avgTable[NameStrings.PeakEvmAvg] = Averaging.DoAveragedBByPct(
                        currentResult,
                        avgTable[NameStrings.PeakEvmAvg],
                        averageCount,
                        Averaging.AverageType.Scalar);
                }
                else
                {
                    if (avgTable[NameStrings.PeakEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakEvmAvg] = 0.0; }
                    avgTable[NameStrings.PeakEvmAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakEvmAvg], averageCount, Averaging.AverageType.Scalar);
                }
            }
            else
            {
                // Unlike RMS EVM, an invalid peak EVM does not set removeCounter.
                avgTable[NameStrings.PeakEvmMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.PeakEvmAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            //Max(MaxPeakEvmIndex) with PeakEVM
            if (!avgTable.ContainsKey(NameStrings.MaxPeakEvmIndex))
            {
                avgTable.Add(NameStrings.MaxPeakEvmIndex, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.PeakEvmIndex))
            {
                avgTable.Add(NameStrings.PeakEvmIndex, 0.0);
            }
            // currentResult still holds this capture's peak EVM. No other result may be read into
            // it between the peak EVM block and this check.
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                // This runs after PeakEvmMax has already been updated. A value that set a new
                // maximum compares equal here, so >= records its symbol index. Ties with an
                // earlier maximum also move the index to the newest burst.
                if (currentResult >= avgTable[NameStrings.PeakEvmMax])
                {
                    // The index is copied as a raw double, unlike the magnitude and phase indices
                    // in the 11b path, which are truncated to int. For example, if PeakEvmMax is
                    // -28 after the fold, a burst of -28 passes -28 >= -28 and records its index,
                    // while a burst of -31 leaves the earlier index in place.
                    avgTable[NameStrings.MaxPeakEvmIndex] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MAX_PEAK_EVM_IDX];
                }
                // PeakEvmIndex always follows the latest valid burst. MaxPeakEvmIndex follows the
                // burst that holds the running maximum.
                avgTable[NameStrings.PeakEvmIndex] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MAX_PEAK_EVM_IDX];
            }
            else
            {
                // After an invalid burst both index entries hold the sentinel. The next valid
                // burst always overwrites PeakEvmIndex, but MaxPeakEvmIndex changes only when that
                // burst reaches the stored PeakEvmMax, so it can keep the sentinel while
                // PeakEvmMax already holds a real value.
                avgTable[NameStrings.MaxPeakEvmIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.PeakEvmIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
            // for TB PPDU
            if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED)
            {
                // For trigger-based HE, these settings only post a settings-conflict message.
                // Execution continues, and the in-band emission results are still averaged.
                if ((WLANGuardInterval)m_GuardIntervalSel.Value == WLANGuardInterval.TB || (WlanHeLtfSize)m_HeLTFSize.Value == WlanHeLtfSize.TB || m_Modformat.Value == ModFormatType.SIG)
                {
                    // The message service is looked up on every call. While one of these
                    // conflicting settings stays selected, the same settings-conflict error is
                    // posted once for each processed capture.
                    IMessageService MessageService = InstrumentServiceProvider.GetService<IMessageService>();
                    MessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "TB signal can not support From SIG Syms");
                }
                // In-band emission keys exist only when the HE trigger-based mode has been used.
                // Readers must not assume these keys are present for other modes.
                if (!avgTable.ContainsKey("AvgInBandEmissionMax"))
                {
                    // These keys are literal strings rather than NameStrings members. Any reader
                    // of the table must use exactly the same text to find them.
                    avgTable.Add("AvgInBandEmissionMax", 0.0);
                }
                if (!avgTable.ContainsKey("AvgInBandEmissionAvg"))
                {
                    avgTable.Add("AvgInBandEmissionAvg", 0.0);
                }
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.AVG_INBAND_EMISSION];
                // In-band emission slots are tested against the sentinel one at a time, so the
                // average and maximum emission pairs can disagree about validity within one
                // capture.
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable["AvgInBandEmissionMax"] = Averaging.DoAverage(
                        currentResult,
                        avgTable["AvgInBandEmissionMax"],
                        averageCount,
                        Averaging.AverageType.Maximum);
                    // In-band emission averages use plain DoAverage for every standard, not the
                    // dB-aware variant used for EVM.
                    if (avgTable["AvgInBandEmissionAvg"] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable["AvgInBandEmissionAvg"] = 0.0; }
                    avgTable["AvgInBandEmissionAvg"] = Averaging.DoAverage(
                        currentResult, 
                        avgTable["AvgInBandEmissionAvg"],
                        averageCount, 
                        Averaging.AverageType.Scalar);
                }
                else
                {
                    // An invalid in-band emission result marks only its own two entries.
                    // removeCounter keeps whatever the RMS EVM section set.
                    avgTable["AvgInBandEmissionMax"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable["AvgInBandEmissionAvg"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                // Max Inband Emission and MaxInBandEmissionRuIndex and symbol index.
                if (!avgTable.ContainsKey("MaxInBandEmissionMax"))
                {
                    avgTable.Add("MaxInBandEmissionMax", 0.0);
                }
                if (!avgTable.ContainsKey("MaxInBandEmissionAvg"))
                {
                    avgTable.Add("MaxInBandEmissionAvg", 0.0);
                }
                // currentResult is reassigned here to the maximum in-band emission, and the RU and
                // symbol index block further down reads it. No other slot may be loaded into
                // currentResult in between.
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // MaxInBandEmissionMax is updated before the index block compares against it.
                    // Moving this fold after that block would compare against the previous
                    // capture's maximum.
                    avgTable["MaxInBandEmissionMax"] = Averaging.DoAverage(
                        currentResult,
                        avgTable["MaxInBandEmissionMax"],
                        averageCount,
                        Averaging.AverageType.Maximum);
                    if (avgTable["MaxInBandEmissionAvg"] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable["MaxInBandEmissionAvg"] = 0.0; }
                    avgTable["MaxInBandEmissionAvg"] = Averaging.DoAverage(
                        currentResult, 
                        avgTable["MaxInBandEmissionAvg"],
                        averageCount, 
                        Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable["MaxInBandEmissionMax"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable["MaxInBandEmissionAvg"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                //Max(MaxInBandEmissionRuIndex) with MaxInBandEmission
                if (!avgTable.ContainsKey("MaxInBandEmissionRuIdx"))
                {
                    // The RU and symbol index keys are added whenever trigger-based mode runs.
                    // They change only through the comparison below or an invalid burst, so until
                    // then they stay at 0.0.
                    avgTable.Add("MaxInBandEmissionRuIdx", 0.0);
                }
                if (!avgTable.ContainsKey("MaxInBandEmissionSymbolIdx"))
                {
                    avgTable.Add("MaxInBandEmissionSymbolIdx", 0.0);
                }
                // currentResult is the max in-band emission value from this capture. The RU and
                // symbol indices move only when this burst reaches or equals the updated maximum.
                // Unlike peak EVM, there is no "latest burst" index.
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // Example: if the updated maximum is 5 and this burst measured 5, then 5 >= 5
                    // holds and both indices move to this burst. A burst of 3 leaves the indices
                    // of the burst that set 5.
                    if (currentResult >= avgTable["MaxInBandEmissionMax"])
                    {
                        // The symbol and RU indices are written together as raw doubles, so the
                        // pair always comes from the same capture.
                        avgTable["MaxInBandEmissionSymbolIdx"] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION_SYM_IDX];
                        avgTable["MaxInBandEmissionRuIdx"] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MAX_INBAND_EMISSION_RU_IDX];
                    }
                }
                else
                {
                    // An invalid burst puts the sentinel in both indices, and they keep it until a
                    // later valid burst reaches MaxInBandEmissionMax. That Max entry is not
                    // cleared before its Maximum fold, so when this happens depends on how
                    // Averaging treats the sentinel as the previous value.
                    avgTable["MaxInBandEmissionSymbolIdx"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable["MaxInBandEmissionRuIdx"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
            }
            //////////////////
            // Pilot EVM in dB
            //////////////////
            if (!avgTable.ContainsKey(NameStrings.PilotEvmMax))
            {
                avgTable.Add(NameStrings.PilotEvmMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.PilotEvmAvg))
            {
                avgTable.Add(NameStrings.PilotEvmAvg, 0.0);
            }
            // Pilot EVM and every section after it lie outside the trigger-based block, so their
            // keys are present after any call, whatever the mode.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PILOTEVM];
            // The test compares doubles exactly, so only the exact sentinel is rejected. A NaN
            // result is not equal to it and passes into both folds, and a stored NaN never matches
            // the sentinel either, so the clearing steps leave it in place.
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                // Like the RMS and peak EVM Max entries, pilot EVM Max is folded in Maximum mode
                // without first clearing a stored sentinel.
                avgTable[NameStrings.PilotEvmMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PilotEvmMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.PilotEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PilotEvmAvg] = 0.0; }
                // Pilot EVM uses the dB-aware average for every standard, including 11b.
                avgTable[NameStrings.PilotEvmAvg] = Averaging.DoAveragedBByPct(currentResult, avgTable[NameStrings.PilotEvmAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.PilotEvmMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.PilotEvmAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
     
            /////////////////
            // Data EVM in dB
            /////////////////
            if (!avgTable.ContainsKey(NameStrings.DataEvmMax))
            {
                avgTable.Add(NameStrings.DataEvmMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.DataEvmAvg))
            {
                avgTable.Add(NameStrings.DataEvmAvg, 0.0);
            }
            // Data EVM mirrors pilot EVM: a signed Maximum fold for Max and DoAveragedBByPct for
            // Avg, whatever the standard.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.DATAEVM];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
             
                avgTable[NameStrings.DataEvmMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.DataEvmMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.DataEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.DataEvmAvg] = 0.0; }

                avgTable[NameStrings.DataEvmAvg] = Averaging.DoAveragedBByPct(currentResult, avgTable[NameStrings.DataEvmAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.DataEvmMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.DataEvmAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
           

            //////////////
            // Freq Error
            //////////////
            if (!avgTable.ContainsKey(NameStrings.FreqErrorMaxHz))
            {
                avgTable.Add(NameStrings.FreqErrorMaxHz, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.FreqErrorAvgHz))
            {
                avgTable.Add(NameStrings.FreqErrorAvgHz, 0.0);
            }
            // The mean frequency error slot feeds two metric pairs: the Hz pair here and the ppm
            // pair below, which reads the same slot again.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MEANFREQERROR];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                // Frequency error Max is an absolute maximum (AbsMax), so the sentinel must be
                // cleared first. Otherwise the magnitude of the sentinel could win the comparison.
                if (avgTable[NameStrings.FreqErrorMaxHz] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.FreqErrorMaxHz] = 0.0; }
                // Within this method only DoAbsAverage is given AverageType.AbsMax. The Max
                // entries for frequency error, clock error, gain imbalance, quadrature error, 11b
                // magnitude and phase error, and IQ timing skew all use it, and each clears the
                // sentinel before folding.
                avgTable[NameStrings.FreqErrorMaxHz] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.FreqErrorMaxHz], averageCount, Averaging.AverageType.AbsMax);
                if (avgTable[NameStrings.FreqErrorAvgHz] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.FreqErrorAvgHz] = 0.0; }
                // The average keeps the sign, so positive and negative offsets cancel. The Max
                // entry holds the largest magnitude.
                avgTable[NameStrings.FreqErrorAvgHz] = Averaging.DoAverage(currentResult, avgTable[NameStrings.FreqErrorAvgHz], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                // An invalid Hz result also sends the ppm pair below to the sentinel, because the
                // ppm test repeats the same validity check on the same slot.
                avgTable[NameStrings.FreqErrorMaxHz] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.FreqErrorAvgHz] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
            
            
            if (!avgTable.ContainsKey(NameStrings.FreqErrorMaxPpm))
            {
                avgTable.Add(NameStrings.FreqErrorMaxPpm, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.FreqErrorAvgPpm))
            {
                avgTable.Add(NameStrings.FreqErrorAvgPpm, 0.0);
            }
            // Reading the slot again makes the ppm section depend only on scalerResults, not on
            // what the Hz section left in currentResult.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MEANFREQERROR];
            // ppm is not produced for the HSAIS input. In that case both ppm entries get the
            // sentinel even when the Hz result is valid.
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST && (SignalInput)IoUtils.InputPortValue != SignalInput.HSAIS)
            {
                // Converts to ppm. For example, an error of 2400 with a currentFreq of 2.4e9 gives
                // 2400 / 2.4e9 * 1e6 = 1 ppm. For ppm to come out right, currentFreq and the
                // frequency error must share a unit.
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.MEANFREQERROR] / freqMHz * 1e6;
                // From here on currentResult holds the ppm value, not Hz, and both ppm folds below
                // use that converted value.
                if (avgTable[NameStrings.FreqErrorMaxPpm] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.FreqErrorMaxPpm] = 0.0; }
                avgTable[NameStrings.FreqErrorMaxPpm] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.FreqErrorMaxPpm], averageCount, Averaging.AverageType.AbsMax);
                if (avgTable[NameStrings.FreqErrorAvgPpm] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.FreqErrorAvgPpm] = 0.0; }
                avgTable[NameStrings.FreqErrorAvgPpm] = Averaging.DoAverage(currentResult, avgTable[NameStrings.FreqErrorAvgPpm], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                // After the input port moves away from HSAIS, the next valid burst clears these
                // sentinels and folds with the current averageCount, so the ppm history restarts
                // from 0.0 while the Hz pair keeps its history.
                avgTable[NameStrings.FreqErrorMaxPpm] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.FreqErrorAvgPpm] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            //////////////
            // Sample Clock Error
            //////////////
            if (!avgTable.ContainsKey(NameStrings.ClockErrorMax))
            {
                avgTable.Add(NameStrings.ClockErrorMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.ClockErrorAvg))
            {
                avgTable.Add(NameStrings.ClockErrorAvg, 0.0);
            }
            // Sample clock error follows the frequency error pattern: AbsMax for the peak and a
            // signed scalar average. Errors of opposite sign can therefore pull the average toward
            // zero while the Max entry keeps growing.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.CLOCKERROR];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                if (avgTable[NameStrings.ClockErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.ClockErrorMax] = 0.0; }
                avgTable[NameStrings.ClockErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.ClockErrorMax], averageCount, Averaging.AverageType.AbsMax);
                if (avgTable[NameStrings.ClockErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.ClockErrorAvg] = 0.0; }
                avgTable[NameStrings.ClockErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.ClockErrorAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.ClockErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.ClockErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            //////////////
            // IQ Offset
            //////////////
            if (!avgTable.ContainsKey(NameStrings.IQOffsetMax))
            {
                avgTable.Add(NameStrings.IQOffsetMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.IQOffsetAvg))
            {
                avgTable.Add(NameStrings.IQOffsetAvg, 0.0);
            }
            // IQ offset pairs a signed Maximum fold with the dBm-aware average, the same pairing
            // used by the burst power metrics further down.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.IQOFFSET];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                avgTable[NameStrings.IQOffsetMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.IQOffsetMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.IQOffsetAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.IQOffsetAvg] = 0.0; }
                // IQ offset is averaged with the dBm-aware variant. The Max entry is a signed
                // Maximum, not AbsMax, so the sentinel is not cleared from it first.
                avgTable[NameStrings.IQOffsetAvg] = Averaging.DoAveragedBmByPct(currentResult, avgTable[NameStrings.IQOffsetAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.IQOffsetMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.IQOffsetAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            //////////////
            // Gain Imbalance
            //////////////
            if (!avgTable.ContainsKey(NameStrings.GainImbalanceMax))
            {
                avgTable.Add(NameStrings.GainImbalanceMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.GainImbalanceAvg))
            {
                avgTable.Add(NameStrings.GainImbalanceAvg, 0.0);
            }
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.GAINIMBALANCE];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                if (avgTable[NameStrings.GainImbalanceMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.GainImbalanceMax] = 0.0; }
                avgTable[NameStrings.GainImbalanceMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.GainImbalanceMax], averageCount, Averaging.AverageType.AbsMax);
                if (avgTable[NameStrings.GainImbalanceAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.GainImbalanceAvg] = 0.0; }
                // Gain imbalance takes AbsMax for its peak and the dB-aware average. Quadrature
                // error below uses a plain scalar average.
                avgTable[NameStrings.GainImbalanceAvg] = Averaging.DoAveragedBByPct(currentResult, avgTable[NameStrings.GainImbalanceAvg], averageCount, Averaging.AverageType.Scalar);
               
            }
            else
            {
                avgTable[NameStrings.GainImbalanceMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.GainImbalanceAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
      
            //////////////
            // Qaudrature Error
            //////////////
            if (!avgTable.ContainsKey(NameStrings.QuadrErrorMax))
            {
                avgTable.Add(NameStrings.QuadrErrorMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.QuadrErrorAvg))
            {
                avgTable.Add(NameStrings.QuadrErrorAvg, 0.0);
            }
            // Quadrature error uses AbsMax for its peak and the plain scalar average, so the Avg
            // entry keeps the sign of the error.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.QUADRERROR];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                if (avgTable[NameStrings.QuadrErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.QuadrErrorMax] = 0.0; }
                avgTable[NameStrings.QuadrErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.QuadrErrorMax], averageCount, Averaging.AverageType.AbsMax);
                if (avgTable[NameStrings.QuadrErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.QuadrErrorAvg] = 0.0; }
                avgTable[NameStrings.QuadrErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.QuadrErrorAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.QuadrErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.QuadrErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            ////////////////////
            // Avg Burst Power
            ////////////////////
            if (!avgTable.ContainsKey(NameStrings.AvgBurstPowerMax))
            {
                avgTable.Add(NameStrings.AvgBurstPowerMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.AvgBurstPowerAvg))
            {
                avgTable.Add(NameStrings.AvgBurstPowerAvg, 0.0);
            }
            // Average burst power, peak burst power and peak-to-average ratio share one scheme: a
            // signed Maximum fold without sentinel clearing for Max, and a sentinel-cleared
            // dBm-aware average for Avg.
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.AVGBURSTPOWER];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                avgTable[NameStrings.AvgBurstPowerMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.AvgBurstPowerMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.AvgBurstPowerAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.AvgBurstPowerAvg] = 0.0; }
                // Burst power and peak-to-average ratio are averaged with DoAveragedBmByPct, the
                // dBm-aware variant, rather than as linear numbers.
                avgTable[NameStrings.AvgBurstPowerAvg] = Averaging.DoAveragedBmByPct(currentResult, avgTable[NameStrings.AvgBurstPowerAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                // Here Avg is assigned before Max. The order has no effect, because both receive
                // the same sentinel.
                avgTable[NameStrings.AvgBurstPowerAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.AvgBurstPowerMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                // Only average burst power also pushes the sentinel into m_avgBurstPowerAvg. That
                // field is not written on the valid path in this method.
                m_avgBurstPowerAvg.Value = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            //////////////////////
            // Peak Burst Power
            //////////////////////
            if (!avgTable.ContainsKey(NameStrings.PeakBurstPowerMax))
            {
                // Peak burst power keeps its own statistics and, unlike average burst power, never
                // writes m_avgBurstPowerAvg on either path.
                avgTable.Add(NameStrings.PeakBurstPowerMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.PeakBurstPowerAvg))
            {
                avgTable.Add(NameStrings.PeakBurstPowerAvg, 0.0);
            }
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKBURSTPOWER];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                avgTable[NameStrings.PeakBurstPowerMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakBurstPowerMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.PeakBurstPowerAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakBurstPowerAvg] = 0.0; }
                avgTable[NameStrings.PeakBurstPowerAvg] = Averaging.DoAveragedBmByPct(currentResult, avgTable[NameStrings.PeakBurstPowerAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.PeakBurstPowerMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.PeakBurstPowerAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }

            ////////////////////////////
            // Peak-to-Average Ratio
            ////////////////////////////
            if (!avgTable.ContainsKey(NameStrings.PeakToAvgRatioMax))
            {
                avgTable.Add(NameStrings.PeakToAvgRatioMax, 0.0);
            }
            if (!avgTable.ContainsKey(NameStrings.PeakToAvgRatioAvg))
            {
                avgTable.Add(NameStrings.PeakToAvgRatioAvg, 0.0);
            }
            currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKTOAVGRATIO];
            if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
            {
                avgTable[NameStrings.PeakToAvgRatioMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakToAvgRatioMax], averageCount, Averaging.AverageType.Maximum);
                if (avgTable[NameStrings.PeakToAvgRatioAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakToAvgRatioAvg] = 0.0; }
                avgTable[NameStrings.PeakToAvgRatioAvg] = Averaging.DoAveragedBmByPct(currentResult, avgTable[NameStrings.PeakToAvgRatioAvg], averageCount, Averaging.AverageType.Scalar);
            }
            else
            {
                avgTable[NameStrings.PeakToAvgRatioMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                avgTable[NameStrings.PeakToAvgRatioAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
            }
            //////////////////////////////
            // Common Pilot Error
            //////////////////////////////
            if (Utilities.Is11ac(m_radioStd) || Utilities.Is11ax(m_radioStd))
            {
                // These four keys are added only for 11ac or 11ax. For any other standard they
                // never exist, and indexing them directly throws KeyNotFoundException.
                if (!avgTable.ContainsKey("CommonPilotErrorMax"))
                {
                    avgTable.Add("CommonPilotErrorMax", 0.0);
                }
                if (!avgTable.ContainsKey("CommonPilotErrorAvg"))
                {
                    avgTable.Add("CommonPilotErrorAvg", 0.0);
                }
                if (!avgTable.ContainsKey("CommonPilotErrorMaxDegree"))
                {
                    avgTable.Add("CommonPilotErrorMaxDegree", 0.0);
                }
                if (!avgTable.ContainsKey("CommonPilotErrorAvgDegree"))
                {
                    avgTable.Add("CommonPilotErrorAvgDegree", 0.0);
                }
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.COMMONPILOTERROR];
                // The value and its degree form are both read before either is checked, and each
                // has its own validity test. One pair can therefore be averaged while the other
                // takes the sentinel in the same call.
                double commonPilotDegreeCurrentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.COMMONPILOTERRORDEGREE];

                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable["CommonPilotErrorMax"] = Averaging.DoAverage(currentResult, avgTable["CommonPilotErrorMax"], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable["CommonPilotErrorAvg"] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable["CommonPilotErrorAvg"] = 0.0; }
                    // Both common pilot error forms use plain DoAverage for Avg; neither goes
                    // through the dB-aware or dBm-aware variants.
                    avgTable["CommonPilotErrorAvg"] = Averaging.DoAverage(currentResult, avgTable["CommonPilotErrorAvg"], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable["CommonPilotErrorMax"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable["CommonPilotErrorAvg"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                if (commonPilotDegreeCurrentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable["CommonPilotErrorMaxDegree"] = Averaging.DoAverage(commonPilotDegreeCurrentResult, avgTable["CommonPilotErrorMaxDegree"], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable["CommonPilotErrorAvgDegree"] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable["CommonPilotErrorAvgDegree"] = 0.0; }
                    avgTable["CommonPilotErrorAvgDegree"] = Averaging.DoAverage(commonPilotDegreeCurrentResult, avgTable["CommonPilotErrorAvgDegree"], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable["CommonPilotErrorMaxDegree"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable["CommonPilotErrorAvgDegree"] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
            }

            // index is reused as a scratch slot position across the sections below.
            int index = 0;
            ///////////////////
            // 11b result
            ///////////////////
            if (m_radioStd.Value == WLANRadioStandard.N11b)
            {
                //////////////////
                // Chip Peak EVM
                //////////////////
                if (!avgTable.ContainsKey(NameStrings.ChipPeakEvmMax))
                {
                    avgTable.Add(NameStrings.ChipPeakEvmMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.ChipPeakEvmAvg))
                {
                    avgTable.Add(NameStrings.ChipPeakEvmAvg, 0.0);
                }
                // Chip peak EVM is read from SEM_OFFSET_NUMBER_TWO80M, not from a
                // ResultsCalc.SEM_OFFSET_NUMBER entry.
                currentResult = scalerResults[SEM_OFFSET_NUMBER_TWO80M];
                // In the 11b branch chip peak EVM is a real running statistic. The non-11b branch
                // overwrites the same two keys with raw values, so switching standard between
                // calls mixes the two meanings in one entry.
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // Chip peak EVM Max is a signed Maximum fold without sentinel clearing, while
                    // its Avg uses plain DoAverage after clearing.
                    avgTable[NameStrings.ChipPeakEvmMax] = Averaging.DoAverage(currentResult, avgTable[NameStrings.ChipPeakEvmMax], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable[NameStrings.ChipPeakEvmAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.ChipPeakEvmAvg] = 0.0; }
                    avgTable[NameStrings.ChipPeakEvmAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.ChipPeakEvmAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.ChipPeakEvmMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.ChipPeakEvmAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                //////////////////
                // Rms Mag Error
                //////////////////
                if (!avgTable.ContainsKey(NameStrings.RmsMagErrorMax))
                {
                    // These magnitude error keys are averaged only in the 11b branch. The non-11b
                    // branch creates the same keys and writes this capture's raw values into them.
                    avgTable.Add(NameStrings.RmsMagErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsMagErrorAvg))
                {
                    avgTable.Add(NameStrings.RmsMagErrorAvg, 0.0);
                }
                // Here index names the value slot. In the index blocks further down it is
                // reassigned to the slot that holds the symbol index, and that slot is what the
                // (int) casts read.
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.RMSMAGERROR;
                currentResult = scalerResults[index];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    if (avgTable[NameStrings.RmsMagErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsMagErrorMax] = 0.0; }
                    avgTable[NameStrings.RmsMagErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.RmsMagErrorMax], averageCount, Averaging.AverageType.AbsMax);
                    if (avgTable[NameStrings.RmsMagErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsMagErrorAvg] = 0.0; }
                    avgTable[NameStrings.RmsMagErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.RmsMagErrorAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.RmsMagErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.RmsMagErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                ////////////////////
                // Peak Mag Error
                ////////////////////
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorMax))
                {
                    avgTable.Add(NameStrings.PeakMagErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorAvg))
                {
                    avgTable.Add(NameStrings.PeakMagErrorAvg, 0.0);
                }
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR;
                currentResult = scalerResults[index];
                // The sentinel is cleared before the validity check. On an invalid burst the else
                // branch puts it straight back, so this only matters for the valid path.
                if (avgTable[NameStrings.PeakMagErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST)  { avgTable[NameStrings.PeakMagErrorMax] = 0.0; }

                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // This AbsMax fold updates PeakMagErrorMax before the index block, which
                    // compares the absolute value of this burst against it.
                    avgTable[NameStrings.PeakMagErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.PeakMagErrorMax], averageCount, Averaging.AverageType.AbsMax);
                    if (avgTable[NameStrings.PeakMagErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakMagErrorAvg] = 0.0; }
                    avgTable[NameStrings.PeakMagErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakMagErrorAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.PeakMagErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PeakMagErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                //Max(MaxPeakMagErrorIndex) with PeakMagError
                if (!avgTable.ContainsKey(NameStrings.MaxPeakMagErrorIndex))
                {
                    // MaxPeakMagErrorIndex follows the burst that holds the largest magnitude
                    // error seen so far, while PeakMagErrorIndex follows the latest valid burst.
                    avgTable.Add(NameStrings.MaxPeakMagErrorIndex, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorIndex))
                {
                    avgTable.Add(NameStrings.PeakMagErrorIndex, 0.0);
                }
                // index now points at the slot with the symbol index of the peak magnitude error,
                // while currentResult comes from the value slot on the next line. The comparison
                // uses the value, and the stored index comes from index.
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR_INDEX;
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR];
                // Example: with PeakMagErrorMax at 4.0 after the fold, a burst of -4.0 gives
                // Math.Abs(-4.0) = 4.0 >= 4.0, so its index is recorded. A burst of 3.5 leaves
                // MaxPeakMagErrorIndex unchanged.
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // The stored maximum is an absolute value from AbsMax, so the raw peak
                    // magnitude error is compared by its absolute value. A negative peak that set
                    // the maximum still records its index.
                    if (Math.Abs(currentResult) >= avgTable[NameStrings.PeakMagErrorMax])
                    {
                        // Indices are truncated to int before storing, so any fractional part from
                        // the result array is dropped.
                        avgTable[NameStrings.MaxPeakMagErrorIndex] = (int)scalerResults[index];
                    }
                    // PeakMagErrorIndex is written for every valid burst, so it always names the
                    // symbol index of the latest valid burst.
                    avgTable[NameStrings.PeakMagErrorIndex] = (int)scalerResults[index];
                }
                else
                {
                    avgTable[NameStrings.MaxPeakMagErrorIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PeakMagErrorIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                ////////////////////
                // Rms Phase Error
                ////////////////////
                if (!avgTable.ContainsKey(NameStrings.RmsPhaseErrorMax))
                {
                    avgTable.Add(NameStrings.RmsPhaseErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsPhaseErrorAvg))
                {
                    avgTable.Add(NameStrings.RmsPhaseErrorAvg, 0.0);
                }
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSPHASEERROR];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    if (avgTable[NameStrings.RmsPhaseErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsPhaseErrorMax] = 0.0; }
                    // RMS phase error uses the same scheme as RMS magnitude error: an AbsMax peak
                    // and a signed scalar average, both after sentinel clearing.
                    avgTable[NameStrings.RmsPhaseErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.RmsPhaseErrorMax], averageCount, Averaging.AverageType.AbsMax);
                    if (avgTable[NameStrings.RmsPhaseErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsPhaseErrorAvg] = 0.0; }
                    avgTable[NameStrings.RmsPhaseErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.RmsPhaseErrorAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.RmsPhaseErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.RmsPhaseErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                /////////////////////
                // Peak Phase Error
                /////////////////////
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorMax))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorAvg))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorAvg, 0.0);
                }
                // This is the same early clearing as for the peak magnitude error. It runs even
                // before currentResult is loaded, which works because it reads only the table.
                if (avgTable[NameStrings.PeakPhaseErrorMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakPhaseErrorMax] = 0.0; }

                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable[NameStrings.PeakPhaseErrorMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.PeakPhaseErrorMax], averageCount, Averaging.AverageType.AbsMax);
                    if (avgTable[NameStrings.PeakPhaseErrorAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakPhaseErrorAvg] = 0.0; }
                    avgTable[NameStrings.PeakPhaseErrorAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakPhaseErrorAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.PeakPhaseErrorMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PeakPhaseErrorAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

                //Max(MaxPeakPhaseErrorIndex) with PeakPhaseError
                if (!avgTable.ContainsKey(NameStrings.MaxPeakPhaseErrorIndex))
                {
                    avgTable.Add(NameStrings.MaxPeakPhaseErrorIndex, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorIndex))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorIndex, 0.0);
                }
                // This uses the same two-slot arrangement as the magnitude index: index addresses
                // the phase error index slot, and currentResult holds the phase error value.
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR_INDEX;
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // This works the same as the magnitude index: Math.Abs matches the AbsMax
                    // maximum, and >= makes the burst that just set or tied the maximum own the
                    // index.
                    if (Math.Abs(currentResult) >= avgTable[NameStrings.PeakPhaseErrorMax])
                    {
                        // Example: if PeakPhaseErrorMax is 2.5 after the fold and this burst
                        // measured -2.5, the absolute value ties. An index slot holding 17.9 is
                        // then stored as 17.
                        avgTable[NameStrings.MaxPeakPhaseErrorIndex] = (int)scalerResults[index];
                    }
                    avgTable[NameStrings.PeakPhaseErrorIndex] = (int)scalerResults[index];
                }
                else
                {
                    avgTable[NameStrings.MaxPeakPhaseErrorIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PeakPhaseErrorIndex] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                
                //For carrier suppresstion
                if (!avgTable.ContainsKey(NameStrings.CarrSupprMin))
                {
                    avgTable.Add(NameStrings.CarrSupprMin, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.CarrSupprAvg))
                {
                    avgTable.Add(NameStrings.CarrSupprAvg, 0.0);
                }
                // Carrier suppression is the only metric in this method with a running minimum
                // instead of a maximum. Its Avg goes through the dBm-aware average.
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.CARRIERSUPPRESSION];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // Carrier suppression keeps a running minimum. Seeding it with 9999.0 after a
                    // sentinel makes sure the first valid burst becomes the minimum. A seed of 0.0
                    // would stick for positive suppression values.
                    if (avgTable[NameStrings.CarrSupprMin] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.CarrSupprMin] = 9999.0; }
                    // Any CarrSupprMin that was never a sentinel starts from 0.0 when it is
                    // created. The Minimum average then starts from that 0.0, not from 9999.0.
                    avgTable[NameStrings.CarrSupprMin] = Averaging.DoAverage(currentResult, avgTable[NameStrings.CarrSupprMin], averageCount, Averaging.AverageType.Minimum);
                    if (avgTable[NameStrings.CarrSupprAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.CarrSupprAvg] = 0.0; }
                    avgTable[NameStrings.CarrSupprAvg] = Averaging.DoAveragedBmByPct(currentResult, avgTable[NameStrings.CarrSupprAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.CarrSupprMin] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.CarrSupprAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }

            }
            ///////////////////
            // 11ag result
            ///////////////////
            else
            {
                //////////////////
                // Rms evm pct
                //////////////////
                if (!avgTable.ContainsKey(NameStrings.RmsEvmMaxByPercent))
                {
                    avgTable.Add(NameStrings.RmsEvmMaxByPercent, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsEvmAvgByPercent))
                {
                    avgTable.Add(NameStrings.RmsEvmAvgByPercent, 0.0);
                }
                // The percentage EVM sections read the *_IN_PCT slots, which are separate from the
                // dB EVM slots used at the top. The dB and percent entries are therefore folded
                // independently and can differ in validity.
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.RMSEVMINPCT;
                currentResult = scalerResults[index];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    // Percentage EVM Max entries are signed Maximum folds without sentinel
                    // clearing, the same as the dB EVM Max entries.
                    avgTable[NameStrings.RmsEvmMaxByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.RmsEvmMaxByPercent], averageCount, Averaging.AverageType.Maximum);
                    // The percentage EVM values use the plain scalar average, and the Avg entry is
                    // reset from the sentinel first, so an earlier invalid burst does not take part
                    // in the next average.
                    if (avgTable[NameStrings.RmsEvmAvgByPercent] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.RmsEvmAvgByPercent] = 0.0; }
                    avgTable[NameStrings.RmsEvmAvgByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.RmsEvmAvgByPercent], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.RmsEvmMaxByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.RmsEvmAvgByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                

                ////////////////
                // Peak EVM pct
                ////////////////
                if (!avgTable.ContainsKey(NameStrings.PeakEvmMaxByPercent))
                {
                    avgTable.Add(NameStrings.PeakEvmMaxByPercent, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakEvmAvgByPercent))
                {
                    avgTable.Add(NameStrings.PeakEvmAvgByPercent, 0.0);
                }
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKEVM_IN_PCT;
                currentResult = scalerResults[index];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable[NameStrings.PeakEvmMaxByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakEvmMaxByPercent], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable[NameStrings.PeakEvmAvgByPercent] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PeakEvmAvgByPercent] = 0.0; }
                    avgTable[NameStrings.PeakEvmAvgByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PeakEvmAvgByPercent], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.PeakEvmMaxByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PeakEvmAvgByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                

                ////////////////////
                // Pilot EVM Pct
                ////////////////////
                if (!avgTable.ContainsKey(NameStrings.PilotEvmMaxByPercent))
                {
                    avgTable.Add(NameStrings.PilotEvmMaxByPercent, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PilotEvmAvgByPercent))
                {
                    avgTable.Add(NameStrings.PilotEvmAvgByPercent, 0.0);
                }
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.PILOTEVM_IN_PCT;
                currentResult = scalerResults[index];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable[NameStrings.PilotEvmMaxByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PilotEvmMaxByPercent], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable[NameStrings.PilotEvmAvgByPercent] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.PilotEvmAvgByPercent] = 0.0; }
                    avgTable[NameStrings.PilotEvmAvgByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.PilotEvmAvgByPercent], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.PilotEvmMaxByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.PilotEvmAvgByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                

                /////////////////////
                // Data EVM Pct
                /////////////////////
                if (!avgTable.ContainsKey(NameStrings.DataEvmMaxByPercent))
                {
                    avgTable.Add(NameStrings.DataEvmMaxByPercent, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.DataEvmAvgByPercent))
                {
                    avgTable.Add(NameStrings.DataEvmAvgByPercent, 0.0);
                }
                index = (int)ResultsCalc.SEM_OFFSET_NUMBER.DATAEVM_IN_PCT;
                currentResult = scalerResults[index];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    avgTable[NameStrings.DataEvmMaxByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.DataEvmMaxByPercent], averageCount, Averaging.AverageType.Maximum);
                    if (avgTable[NameStrings.DataEvmAvgByPercent] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.DataEvmAvgByPercent] = 0.0; }
                    avgTable[NameStrings.DataEvmAvgByPercent] = Averaging.DoAverage(currentResult, avgTable[NameStrings.DataEvmAvgByPercent], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.DataEvmMaxByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.DataEvmAvgByPercent] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                

                //////////////////
                // IQ Timing Skew
                //////////////////
                if (!avgTable.ContainsKey(NameStrings.IqTimingSkewMax))
                {
                    avgTable.Add(NameStrings.IqTimingSkewMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.IqTimingSkewAvg))
                {
                    avgTable.Add(NameStrings.IqTimingSkewAvg, 0.0);
                }
                // IQ timing skew is handled only in the non-11b branch, so a table that has only
                // seen 11b captures never gets these keys.
                currentResult = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.IQ_TIMING_SKEW];
                if (currentResult != ErrorCode.DBL_NON_4AMBLE_BURST)
                {
                    if (avgTable[NameStrings.IqTimingSkewMax] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.IqTimingSkewMax] = 0.0; }
                    avgTable[NameStrings.IqTimingSkewMax] = Averaging.DoAbsAverage(currentResult, avgTable[NameStrings.IqTimingSkewMax], averageCount, Averaging.AverageType.AbsMax);
                    // Like the Max entry, the timing skew Avg entry is cleared of the
                    // sentinel before averaging.
                    if (avgTable[NameStrings.IqTimingSkewAvg] == ErrorCode.DBL_NON_4AMBLE_BURST) { avgTable[NameStrings.IqTimingSkewAvg] = 0.0; }
                    avgTable[NameStrings.IqTimingSkewAvg] = Averaging.DoAverage(currentResult, avgTable[NameStrings.IqTimingSkewAvg], averageCount, Averaging.AverageType.Scalar);
                }
                else
                {
                    avgTable[NameStrings.IqTimingSkewMax] = ErrorCode.DBL_NON_4AMBLE_BURST;
                    avgTable[NameStrings.IqTimingSkewAvg] = ErrorCode.DBL_NON_4AMBLE_BURST;
                }
                //////////////////
                // For HT-GF
                //////////////////
                if (!avgTable.ContainsKey(NameStrings.ChipPeakEvmMax))
                {
                    // The HT-GF keys are the same NameStrings members the 11b branch averages. One
                    // table therefore keeps a single entry per name, holding whatever the branch
                    // that ran last wrote there.
                    avgTable.Add(NameStrings.ChipPeakEvmMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.ChipPeakEvmAvg))
                {
                    avgTable.Add(NameStrings.ChipPeakEvmAvg, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsMagErrorMax))
                {
                    avgTable.Add(NameStrings.RmsMagErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsMagErrorAvg))
                {
                    avgTable.Add(NameStrings.RmsMagErrorAvg, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorMax))
                {
                    avgTable.Add(NameStrings.PeakMagErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorAvg))
                {
                    avgTable.Add(NameStrings.PeakMagErrorAvg, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.MaxPeakMagErrorIndex))
                {
                    avgTable.Add(NameStrings.MaxPeakMagErrorIndex, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakMagErrorIndex))
                {
                    avgTable.Add(NameStrings.PeakMagErrorIndex, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsPhaseErrorMax))
                {
                    avgTable.Add(NameStrings.RmsPhaseErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.RmsPhaseErrorAvg))
                {
                    avgTable.Add(NameStrings.RmsPhaseErrorAvg, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorMax))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorMax, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorAvg))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorAvg, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.MaxPeakPhaseErrorIndex))
                {
                    avgTable.Add(NameStrings.MaxPeakPhaseErrorIndex, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.PeakPhaseErrorIndex))
                {
                    avgTable.Add(NameStrings.PeakPhaseErrorIndex, 0.0);
                }
                // CarrSupprMin is created with 0.0 here as well, but the assignment below
                // overwrites it in the same call, so that starting value never survives.
                if (!avgTable.ContainsKey(NameStrings.CarrSupprMin))
                {
                    avgTable.Add(NameStrings.CarrSupprMin, 0.0);
                }
                if (!avgTable.ContainsKey(NameStrings.CarrSupprAvg))
                {
                    avgTable.Add(NameStrings.CarrSupprAvg, 0.0);
                }
                // Here these entries are not averaged. Max and Avg both take this capture's raw
                // value, including any sentinel, and each call overwrites the earlier history.
                avgTable[NameStrings.ChipPeakEvmMax] = scalerResults[SEM_OFFSET_NUMBER_TWO80M];
                // Max and Avg are set to the same value, so a reader sees no difference between
                // them for this branch. For 11b the same pair can hold different values.
                avgTable[NameStrings.ChipPeakEvmAvg] = scalerResults[SEM_OFFSET_NUMBER_TWO80M];
                avgTable[NameStrings.RmsMagErrorMax] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSMAGERROR];
                avgTable[NameStrings.RmsMagErrorAvg] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSMAGERROR];
                // PeakMagErrorMax stores the signed raw value here, whereas the 11b branch keeps
                // it through an AbsMax fold, so a negative peak stays negative in this branch.
                avgTable[NameStrings.PeakMagErrorMax] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR];
                avgTable[NameStrings.PeakMagErrorAvg] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR];
                // The index slots are truncated to int, the same as in the 11b path, so both paths
                // store whole-number indices.
                avgTable[NameStrings.MaxPeakMagErrorIndex] = (int)scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR_INDEX];
                avgTable[NameStrings.PeakMagErrorIndex] = (int)scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKMAGERROR_INDEX];
                // Phase error values are copied the same way as magnitude error: Max and Avg share
                // this capture's raw value, with no sign handling.
                avgTable[NameStrings.RmsPhaseErrorMax] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSPHASEERROR];
                avgTable[NameStrings.RmsPhaseErrorAvg] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.RMSPHASEERROR];
                avgTable[NameStrings.PeakPhaseErrorMax] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR];
                avgTable[NameStrings.PeakPhaseErrorAvg] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR];
                avgTable[NameStrings.MaxPeakPhaseErrorIndex] = (int)scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR_INDEX];
                avgTable[NameStrings.PeakPhaseErrorIndex] = (int)scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.PEAKPHASEERROR_INDEX];
                // Carrier suppression Min and Avg both receive the raw value, so neither the
                // 9999.0 seeding nor the Minimum fold takes place in this branch.
                avgTable[NameStrings.CarrSupprMin] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.CARRIERSUPPRESSION];
                avgTable[NameStrings.CarrSupprAvg] = scalerResults[(int)ResultsCalc.SEM_OFFSET_NUMBER.CARRIERSUPPRESSION];
            }
        }
    }
}
