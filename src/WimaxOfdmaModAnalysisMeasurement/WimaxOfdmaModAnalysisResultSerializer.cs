/*
 * Serializes WiMAX OFDMA modulation-analysis results. The constructor passes its arguments to
 * MeasResultSerializerBase and fills NameConversionTable with pairs of data dictionary key and
 * readable label. AddResults adds numbered results read from the MeasReadFetch array. Keys such as
 * WimaxOfdmaFFTSize, SetupBurstMapSelect and SetupZoneOffset are the same strings Utilities uses
 * for its lookups.
 */
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class WimaxOfdmaModAnalysisResultSerializer : MeasResultSerializerBase
    {
        /// <summary>
        /// Passes its arguments straight to the base, then registers 73 key-to-label pairs. The
        /// keys and the labels are each distinct across the list, so each label belongs to exactly
        /// one dictionary parameter.
        /// </summary>
        public WimaxOfdmaModAnalysisResultSerializer(object measSyncObject, string[] keys, DataDictionary dic, string appName, string measName)
            : base(measSyncObject, keys, dic, appName, measName)
        {
            // The radio profile keys, including WimaxOfdmaFFTSize, both fraction keys,
            // WimaxOfdmaFrameDuration and WimaxOfdmaDownlinkRatio, are the strings GetSymTime and
            // GetLastSymInFrame read. A key renamed there has to be renamed here too for its label
            // to apply.
            NameConversionTable.Add("WimaxOfdmaRadioStd",
                                   "Radio Std");
            NameConversionTable.Add("WimaxOfdmaPredefY05",
                                   "Preset Profile 802.16e-2005");
            NameConversionTable.Add("WimaxOfdmaPredefWiBro",
                                   "Preset Profile WiBro");
            NameConversionTable.Add("WimaxOfdmaFFTSize",
                                   "FFT Size");
            NameConversionTable.Add("WimaxOfdmaBwRatioFraction",
                                   "BW Ratio");
            NameConversionTable.Add("WimaxOfdmaGuardIntervalFraction",
                                   "Guard Interval");
            NameConversionTable.Add("WimaxOfdmaFrameDuration",
                                   "Frame Duration");
            NameConversionTable.Add("WimaxOfdmaDownlinkRatio",
                                   "Downlink Ratio");
            NameConversionTable.Add("SetupInfoBw",
                                   "Info BW");
            NameConversionTable.Add("SetupCaptureInterval",
                                   "Capture Interval");
            NameConversionTable.Add("SetupMeasOffset",
                                   "Meas Offset");
            // Limit-state labels do not always follow the key. SetupRmsRceCompositeLimitState
            // becomes RMS RCE Limit Mode next to RMS RCE Limit State, and SetupPilotRceLimitState
            // becomes RCE Pilot Limit State, so search output by label, not by key wording.
            NameConversionTable.Add("SetupRmsRceLimitState",
                                   "RMS RCE Limit State");
            NameConversionTable.Add("SetupRmsRceCompositeLimit",
                                   "RMS RCE");
            NameConversionTable.Add("SetupRmsRceCompositeLimitState",
                                   "RMS RCE Limit Mode");
            // There is one RMS RCE limit per modulation and code-rate pair, seven keys in all:
            // QPSK at 1/2 and 3/4, 16QAM at 1/2 and 3/4, and 64QAM at 1/2, 2/3 and 3/4.
            NameConversionTable.Add("SetupRmsRceQpsk1by2Limit",
                                   "RMS RCE for QPSK-1/2");
            NameConversionTable.Add("SetupRmsRceQpsk3by4Limit",
                                   "RMS RCE for QPSK-3/4");
            NameConversionTable.Add("SetupRmsRce16Qam1by2Limit",
                                   "RMS RCE for 16QAM-1/2");
            NameConversionTable.Add("SetupRmsRce16Qam3by4Limit",
                                   "RMS RCE for 16QAM-3/4");
            NameConversionTable.Add("SetupRmsRce64Qam1by2Limit",
                                   "RMS RCE for 64QAM-1/2");
            NameConversionTable.Add("SetupRmsRce64Qam2by3Limit",
                                   "RMS RCE for 64QAM-2/3");
            NameConversionTable.Add("SetupRmsRce64Qam3by4Limit",
                                   "RMS RCE for 64QAM-3/4");
            NameConversionTable.Add("SetupPeakRceLimit",
                                   "Peak RCE");
            NameConversionTable.Add("SetupPeakRceLimitState",
                                   "Peak RCE Limit State");
            NameConversionTable.Add("SetupPilotRceLimit",
                                   "Pilot RCE");
            NameConversionTable.Add("SetupPilotRceLimitState",
                                   "RCE Pilot Limit State");
            NameConversionTable.Add("SetupFreqErrLimit",
                                   "Frequency Error");
            NameConversionTable.Add("SetupFreqErrLimitState",
                                   "Frequency Error Limit State");
            NameConversionTable.Add("SetupTimeOffsetLimit",
                                   "Time Offset");
            NameConversionTable.Add("SetupTimeOffsetLimitState",
                                   "Time Offset Limit State");
            // Absolute spectral flatness uses thirteen keys: offset, its state and side, start and
            // stop subcarrier, and start, state, stop and stop-auto for both the upper and lower
            // mask. SetupAbsSpecState is labelled as the Offset State, not as a general state.
            NameConversionTable.Add("SetupAbsSpecOffset",
                                   "Absolute Spectral Flatness Offset");
            NameConversionTable.Add("SetupAbsSpecStartSubCarrier",
                                   "Absolute Spectral Flatness Start Subcarrier");
            NameConversionTable.Add("SetupAbsSpecState",
                                   "Absolute Spectral Flatness Offset State");
            NameConversionTable.Add("SetupAbsSpecStopSubCarrier",
                                   "Absolute Spectral Flatness Stop Subcarrier");
            NameConversionTable.Add("SetupAbsSpecSide",
                                   "Absolute Spectral Flatness Offset Side");
            NameConversionTable.Add("SetupAbsSpecUpperMaskStart",
                                   "Absolute Spectral Flatness Upper Mask Start");
            NameConversionTable.Add("SetupAbsSpecUpperMaskState",
                                   "Absolute Spectral Flatness Upper Mask State");
            NameConversionTable.Add("SetupAbsSpecUpperMaskStop",
                                   "Absolute Spectral Flatness Upper Mask Stop");
            NameConversionTable.Add("SetupAbsSpecUpperMaskStopAuto",
                                   "Absolute Spectral Flatness Upper Mask Stop Auto");
            NameConversionTable.Add("SetupAbsSpecLowerMaskStart",
                                   "Absolute Spectral Flatness Lower Mask Start");
            NameConversionTable.Add("SetupAbsSpecLowerMaskState",
                                   "Absolute Spectral Flatness Lower Mask State");
            NameConversionTable.Add("SetupAbsSpecLowerMaskStop",
                                   "Absolute Spectral Flatness Lower Mask Stop");
            NameConversionTable.Add("SetupAbsSpecLowerMaskStopAuto",
                                   "Absolute Spectral Flatness Lower Mask Stop Auto");
            // Differential spectral flatness repeats the same thirteen-key layout with the Diff
            // prefix. Its labels match the absolute group word for word apart from the leading
            // adjective.
            NameConversionTable.Add("SetupDiffSpecOffset",
                                   "Differential Spectral Flatness Offset");
            NameConversionTable.Add("SetupDiffSpecStartSubCarrier",
                                   "Differential Spectral Flatness Start Subcarrier");
            NameConversionTable.Add("SetupDiffSpecState",
                                   "Differential Spectral Flatness Offset State");
            NameConversionTable.Add("SetupDiffSpecStopSubCarrier",
                                   "Differential Spectral Flatness Stop Subcarrier");
            NameConversionTable.Add("SetupDiffSpecSide",
                                   "Differential Spectral Flatness Offset Side");
            NameConversionTable.Add("SetupDiffSpecUpperMaskStart",
                                   "Differential Spectral Flatness Upper Mask Start");
            NameConversionTable.Add("SetupDiffSpecUpperMaskState",
                                   "Differential Spectral Flatness Upper Mask State");
            NameConversionTable.Add("SetupDiffSpecUpperMaskStop",
                                   "Differential Spectral Flatness Upper Mask Stop");
            NameConversionTable.Add("SetupDiffSpecUpperMaskStopAuto",
                                   "Differential Spectral Flatness Upper Mask Stop Auto");
            NameConversionTable.Add("SetupDiffSpecLowerMaskStart",
                                   "Differential Spectral Flatness Lower Mask Start");
            NameConversionTable.Add("SetupDiffSpecLowerMaskState",
                                   "Differential Spectral Flatness Lower Mask State");
            NameConversionTable.Add("SetupDiffSpecLowerMaskStop",
                                   "Differential Spectral Flatness Lower Mask Stop");
            NameConversionTable.Add("SetupDiffSpecLowerMaskStopAuto",
                                   "Differential Spectral Flatness Lower Mask Stop Auto");
            // Burst and zone labels differ from their keys. SetupBurstMapSelect is Data Burst
            // while SetupDataBurstSelect is Data Burst Number, and SetupBurstAnalysisMethod is
            // Data Burst Analysis. These are the selections GetBurstOffset and
            // getCurrentSymbolOffset read.
            NameConversionTable.Add("SetupBurstMapSelect",
                                   "Data Burst");
            NameConversionTable.Add("SetupZoneNumber",
                                   "Zone Num");
            NameConversionTable.Add("SetupBurstAnalysisMethod",
                                   "Data Burst Analysis");
            NameConversionTable.Add("SetupZoneOffset",
                                   "Zone Offset");
            // SetupZoneOffset and SetupZoneInterval each have a separate Auto key, so each value
            // and its Auto flag appear as two entries with their own labels.
            NameConversionTable.Add("SetupZoneOffsetAuto",
                                   "Zone Offset Auto");
            NameConversionTable.Add("SetupZoneInterval",
                                   "Zone Interval");
            NameConversionTable.Add("SetupZoneIntervalAuto",
                                   "Zone Interval Auto");
            NameConversionTable.Add("SetupDataBurstSelect",
                                   "Data Burst Number");
            NameConversionTable.Add("SetupPreambleIndex",
                                   "Preamble Index");
            NameConversionTable.Add("SetupSubChanGroupBitMask",
                                   "Subchannel Group Bit Mask");
            // SetupPermBase gets an uplink-specific label, UL Permbase. SetupSpectrumInvertion
            // keeps its key spelling but is shown simply as Spectrum.
            NameConversionTable.Add("SetupPermBase",
                                   "UL Permbase");
            NameConversionTable.Add("SetupPilotInRceResult",
                                   "Pilot in RMS/Peak RCE");
            NameConversionTable.Add("SetupSpectrumInvertion",
                                   "Spectrum");
            NameConversionTable.Add("SetupSymbolTimingAdjust",
                                   "Symbol Timing Adjust");
            NameConversionTable.Add("SetupPilotTrackAmplitude",
                                   "Pilot Track Amplitude");
            NameConversionTable.Add("SetupPilotTrackPhase",
                                   "Pilot Track Phase");
            NameConversionTable.Add("SetupPilotTrackTiming",
                                   "Pilot Track Timing");
            NameConversionTable.Add("SetupEqualizerTraining",
                                   "Equalizer Training");
        }

        /// <summary>
        /// Adds nothing when the MeasReadFetch lookup yields null. Otherwise it adds results 1
        /// through 20, each numbered with the index it is read from, so element 0 is never added
        /// and the array needs at least 21 entries.
        /// </summary>
        protected override void AddResults()
        {
            SAListParameterArray<float> readFetch = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            if (readFetch == null)
            {
                return;
            }

            for (int i = 1; i <= 20; i++)
            {
                AddMeasResult(i, readFetch[i].Value);                
            }
        }
    }
}
