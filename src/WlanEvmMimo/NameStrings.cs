/*
 * String keys for the MIMO WLAN EVM measurement: mode and burst-detect settings, marker parameter
 * names, front-panel axis scale settings, result and view indexes, and per-stream, per-channel and
 * second-segment result arrays. The class holds only static fields and no logic. The four marker
 * keys are read by EvmMimoMarkerStateFactory as the Key of its marker parameter arrays. Public
 * const fields are compile-time constants copied into the code that uses them, so changing one
 * means rebuilding callers, while static readonly fields are read at run time. Several stored
 * strings differ from their field names, and the stored string, not the field name, is the key
 * that matches.
 */
using System;

namespace BriroDor.Measurements.WlanEvmMimo
{
    /// <summary>
    /// String constants used in the MIMO measurement.
    /// </summary>
    public class NameStrings
    {
        /// <summary>
        /// These mode and burst-detect keys are static readonly rather than const, so unlike the
        /// const keys further down they cannot serve as switch case labels or attribute arguments.
        /// </summary>
        public static readonly string MimoType = "MimoType";
        public static readonly string MimoFFTSemMBurstDetect = "MimoFFTSemMBurstDetect";
        public static readonly string MimoEvmMBurstDetect = "MimoEvmMBurstDetect";
        public static readonly string MimoEvmMBurstFilterShort = "MiomEvmMBurstFilterShort";

        // Markers
        /* :CALC:WLAN:ACP:MARK<1>:TIME -20us,-0.25A
              WlanMimo_Mark_ <-Supplied by MIMO measurement
               + Default names specified in this file based on Mimo type
                    + Xn - <-Supplied by MIMO measurement
                       + : <-Supplied by MIMO measurement
                           + When creating, use name string below    
                               + Name for EVM, SEM, and Equalizer Impulse Response
                               */
        public static readonly string MarkerXFreqResp = "MarkerXFreqResp";
        /// <summary>
        /// Key of the int parameter array built by EvmMimoMarkerStateFactory. It has one element
        /// per marker, keyed "0", "1" and so on, with default 0 and bounds of int.MinValue to
        /// int.MaxValue, bound to the command suffix :X:FRMimo:SUBCarrier. With markerCount 4, the
        /// prefix in front of that suffix ends in :MARKer&lt;4&gt;.
        /// </summary>
        public static readonly string MarkerXEqImpl = "MarkerXEqImpl";
        /// <summary>
        /// Key of the frequency parameter array for SEM markers. The array and every element
        /// default to 2412000000.0, and each element's Value is set to that default when it is
        /// built. The elements take any double, and the array is bound to the suffix
        /// :X:SEMMimo:FREQuency.
        /// </summary>
        public static readonly string MarkerXSemSpect = "MarkerXSemSpect";
        /// <summary>
        /// Key of the int flatness marker array, bound to :X:FLMimo:SUBCarrier. Its elements
        /// default to 0 like the frequency-response ones, and as there, only DefaultValue is set
        /// and Value is not assigned, unlike in the time and frequency arrays. The equalizer
        /// impulse key above maps to a time array with default 0.0 on :X:EIMimo:TIME. All four
        /// arrays use SaveRecallType.OptionsSame.
        /// </summary>
        public static readonly string MarkerXFlatness = "MarkerXFlatness";

        // variables for the front panel
        public const String MimoXRefLevel_ = "MIMO_XRefLevel_";
        /// <summary>
        /// The four X-axis keys share the "MIMO_X" prefix and a trailing underscore. The Y group
        /// below differs only in the axis letter, so both groups must keep that letter in the same
        /// place.
        /// </summary>
        public const String MimoXScalePerDiv_ = "MIMO_XScalePerDiv_";
        public const String MimoXRefPosition_ = "MIMO_XRefPosition_";
        public const String MimoXAutoScale_ = "MIMO_XAutoScale_";

        /// <summary>
        /// Y-axis counterparts of the X keys above: reference level, scale per division, reference
        /// position and auto scale, in the same order.
        /// </summary>
        public const String MimoYRefLevel_ = "MIMO_YRefLevel_";
        public const String MimoYScalePerDiv_ = "MIMO_YScalePerDiv_";
        public const String MimoYRefPosition_ = "MIMO_YRefPosition_";
        public const String MimoYAutoScale_ = "MIMO_YAutoScale_";

        /// <summary>
        /// Second-segment copies of the X and Y axis keys. They differ only in the "MIMOSeg2_"
        /// prefix, so each axis setting exists once per segment.
        /// </summary>
        public const String MimoSeg2XRefLevel_ = "MIMOSeg2_XRefLevel_";
        public const String MimoSeg2XScalePerDiv_ = "MIMOSeg2_XScalePerDiv_";
        public const String MimoSeg2XRefPosition_ = "MIMOSeg2_XRefPosition_";
        public const String MimoSeg2XAutoScale_ = "MIMOSeg2_XAutoScale_";

        /// <summary>
        /// Second-segment Y-axis keys, in the same order as the first-segment Y group.
        /// </summary>
        public const String MimoSeg2YRefLevel_ = "MIMOSeg2_YRefLevel_";
        public const String MimoSeg2YScalePerDiv_ = "MIMOSeg2_YScalePerDiv_";
        public const String MimoSeg2YRefPosition_ = "MIMOSeg2_YRefPosition_";
        public const String MimoSeg2YAutoScale_ = "MIMOSeg2_YAutoScale_";

        // result index
        public const string MimoResultStreamIndex = "WLAN_EVM_Mimo_ResultStreamIndex";
        /// <summary>
        /// Result and view index keys all carry the "WLAN_EVM_Mimo_" prefix, which keeps them apart
        /// from the shorter unprefixed result names further down.
        /// </summary>
        public const string MimoResultChannelIndex = "WLAN_EVM_Mimo_ResultChannelIndex";
        public const string MimoResultSegmentIndex = "WLAN_EVM_Mimo_ResultSegmentIndex";
        /// <summary>
        /// Flatness outcomes come as three arrays: worst margin, the index where it occurs, and
        /// pass/fail. The Seg2 trio below repeats them for the second segment.
        /// </summary>
        public const string MimoFlatnessWorstMarginArray = "WLAN_EVM_Mimo_FlatnessWorstMarginArray";
        public const string MimoFlatnessWorstMarginIndexArray = "WLAN_EVM_Mimo_FlatnessWorstMarginIndexArray";
        public const string MimoFlatnessPassFailArray = "WLAN_EVM_Mimo_FlatnessPassFailArray";
        public const string MimoFlatnessWorstMarginSeg2Array = "WLAN_EVM_Mimo_FlatnessWorstMarginSeg2Array";
        public const string MimoFlatnessWorstMarginIndexSeg2Array = "WLAN_EVM_Mimo_FlatnessWorstMarginIndexSeg2Array";
        public const string MimoFlatnessPassFailSeg2Array = "WLAN_EVM_Mimo_FlatnessPassFailSeg2Array";
        /// <summary>
        /// Keys for the currently selected window and trace, stored apart from the per-view stream,
        /// channel and segment arrays that follow.
        /// </summary>
        public const string MimoCurrentSelectedWindow = "WLAN_EVM_Mimo_CurrentSelectedWindow";
        public const string MimoCurrentSelectedTrace = "WLAN_EVM_Mimo_CurrentSelectedTrace";

        /// <summary>
        /// Stream, channel and segment arrays come in triples for each view kind: the current view,
        /// frequency response and equalizer impulse.
        /// </summary>
        public const string MimoCurrViewStrmArray = "WLAN_EVM_Mimo_CurrViewStrmArray";
        public const string MimoCurrViewChanArray = "WLAN_EVM_Mimo_CurrViewChanArray";
        public const string MimoCurrViewSegArray = "WLAN_EVM_Mimo_CurrViewSegArray";
        /// <summary>
        /// Frequency response triple, kept separate from the current-view triple so each view keeps
        /// its own stream, channel and segment choice.
        /// </summary>
        public const string MimoFreqResStrmArray = "WLAN_EVM_Mimo_FreqResStrmArray";
        public const string MimoFreqResChanArray = "WLAN_EVM_Mimo_FreqResChanArray";
        public const string MimoFreqResSegArray = "WLAN_EVM_Mimo_FreqResSegArray";
        /// <summary>
        /// Equalizer impulse triple, matching the equalizer impulse marker key above in view kind.
        /// </summary>
        public const string MimoEqImpulseStrmArray = "WLAN_EVM_Mimo_EqImpulseStrmArray";
        public const string MimoEqImpulseChanArray = "WLAN_EVM_Mimo_EqImpulseChanArray";
        public const string MimoEqImpulseSegArray = "WLAN_EVM_Mimo_EqImpulseSegArray";

        /// <summary>
        /// MimoViewPageNumber and the two keys after it store a string equal to the field name,
        /// without the "WLAN_EVM_Mimo_" prefix.
        /// </summary>
        public const string MimoViewPageNumber = "MimoViewPageNumber";

        public const string MimoActAntThreshHold = "MimoActAntThreshHold";
        public const string MimoEvmVsSymbolViewType = "MimoEvmVsSymbolViewType";
        /// <summary>
        /// Unlike its neighbours, this const key does carry the "WLAN_EVM_Mimo_" prefix, even
        /// though it sits among unprefixed keys.
        /// </summary>
        public const string MimoCurrentMarkerTraceIndexArray = "WLAN_EVM_Mimo_CurrentMarkerTraceIndexArray";
        public static readonly string EvmMeasuredDataVStrmArray = "EvmMeasuredDataVStrmArray";
        public static readonly string IEvmMeasuredDataVStrmArray = "IEvmMeasuredDataVStrmArray";
        public static readonly string QEvmMeasuredDataVStrmArray = "QEvmMeasuredDataVStrmArray";
        /// <summary>
        /// Per-stream summary arrays come in Max and Avg pairs for RMS, peak, pilot and data EVM,
        /// then common phase error in two forms. Each is mirrored by a Seg2 key below.
        /// </summary>
        public static readonly string RmsEvmMaxArray = "RmsEvmMaxArray";
        public static readonly string RmsEvmAvgArray = "RmsEvmAvgArray";
        public static readonly string PeakEvmMaxArray = "PeakEvmMaxArray";
        public static readonly string PeakEvmAvgArray = "PeakEvmAvgArray";
        public static readonly string PilotEvmMaxArray = "PilotEvmMaxArray";
        public static readonly string PilotEvmAvgArray = "PilotEvmAvgArray";
        public static readonly string DataEvmMaxArray = "DataEvmMaxArray";
        public static readonly string DataEvmAvgArray = "DataEvmAvgArray";
        public static readonly string MaxPeakEvmIndexArray = "MaxPeakEvmIndexArray";
        public static readonly string CpeMaxArray = "CpeMaxArray";
        public static readonly string CpeAvgArray = "CpeAvgArray";
        public static readonly string CpeDegreeMaxArray = "CpeDegreeMaxArray";
        public static readonly string CpeDegreeAvgArray = "CpeDegreeAvgArray";
        /// <summary>
        /// The pass flag array is keyed per stream, while the "Ch" arrays that follow are keyed per
        /// channel.
        /// </summary>
        public static readonly string StreamRmsEvmPassedArray = "StreamRmsEvmPassedArray";
        /// <summary>
        /// Per-channel Max and Avg pairs cover EVM, frequency and clock error, IQ impairments,
        /// cross power, sync correlation, power and time offset.
        /// </summary>
        public static readonly string RmsEvmMaxChArray = "RmsEvmMaxChArray";
        public static readonly string RmsEvmAvgChArray = "RmsEvmAvgChArray";
        public static readonly string PeakEvmMaxChArray = "PeakEvmMaxChArray";
        public static readonly string PeakEvmAvgChArray = "PeakEvmAvgChArray";
        public static readonly string PilotEvmMaxChArray = "PilotEvmMaxChArray";
        public static readonly string PilotEvmAvgChArray = "PilotEvmAvgChArray";
        public static readonly string DataEvmMaxChArray = "DataEvmMaxChArray";
        public static readonly string DataEvmAvgChArray = "DataEvmAvgChArray";
        public static readonly string FreqErrMaxChArray = "FreqErrMaxChArray";
        public static readonly string FreqErrAvgChArray = "FreqErrAvgChArray";
        /// <summary>
        /// For both ppm frequency-error keys, the stored string places "Ppm" after Max or Avg, so
        /// it reads "FreqErrMaxPpmChArray" and not the field name.
        /// </summary>
        public static readonly string FreqErrPpmMaxChArray = "FreqErrMaxPpmChArray";
        public static readonly string FreqErrPpmAvgChArray = "FreqErrAvgPpmChArray";
        public static readonly string SymClkErrMaxChArray = "SymClkErrMaxChArray";
        public static readonly string SymClkErrAvgChArray = "SymClkErrAvgChArray";
        public static readonly string IQOffsetMaxChArray = "IQOffsetMaxChArray";
        public static readonly string IQOffsetAvgChArray = "IQOffsetAvgChArray";
        public static readonly string IQGainImbalanceMaxChArray = "IQGainImbalanceMaxChArray";
        public static readonly string IQGainImbalanceAvgChArray = "IQGainImbalanceAvgChArray";
        public static readonly string IQQuadrErrorMaxChArray = "IQQuadrErrorMaxChArray";
        public static readonly string IQQuadrErrorAvgChArray = "IQQuadrErrorAvgChArray";
        public static readonly string IQTimingSkewMaxChArray = "IQTimingSkewMaxChArray";
        public static readonly string IQTimingSkewAvgChArray = "IQTimingSkewAvgChArray";
        public static readonly string CrossPwrMaxChArray = "CrossPwrMaxChArray";
        public static readonly string CrossPwrAvgChArray = "CrossPwrAvgChArray";
        public static readonly string SyncCorrMaxChArray = "SyncCorrMaxChArray";
        public static readonly string SyncCorrAvgChArray = "SyncCorrAvgChArray";
        public static readonly string AvgPwrMaxChArray = "AvgPwrMaxChArray";
        public static readonly string AvgPwrAvgChArray = "AvgPwrAvgChArray";
        public static readonly string PkPwrMaxChArray = "PkPwrMaxChArray";
        public static readonly string PkPwrAvgChArray = "PkPwrAvgChArray";
        public static readonly string TimeOffsetMaxChArray = "TimeOffsetMaxChArray";
        public static readonly string TimeOffsetAvgChArray = "TimeOffsetAvgChArray";
        /// <summary>
        /// Second-segment per-stream arrays follow the first-segment names with "Seg2" inserted
        /// before "Array".
        /// </summary>
        public static readonly string RmsEvmMaxSeg2Array = "RmsEvmMaxSeg2Array";
        public static readonly string RmsEvmAvgSeg2Array = "RmsEvmAvgSeg2Array";
        public static readonly string PeakEvmMaxSeg2Array = "PeakEvmMaxSeg2Array";
        public static readonly string PeakEvmAvgSeg2Array = "PeakEvmAvgSeg2Array";
        public static readonly string PilotEvmMaxSeg2Array = "PilotEvmMaxSeg2Array";
        public static readonly string PilotEvmAvgSeg2Array = "PilotEvmAvgSeg2Array";
        public static readonly string DataEvmMaxSeg2Array = "DataEvmMaxSeg2Array";
        public static readonly string DataEvmAvgSeg2Array = "DataEvmAvgSeg2Array";
        public static readonly string MaxPeakEvmIndexSeg2Array = "MaxPeakEvmIndexSeg2Array";
        public static readonly string CpeMaxSeg2Array = "CpeMaxSeg2Array";
        public static readonly string CpeAvgSeg2Array = "CpeAvgSeg2Array";
        public static readonly string CpeDegreeMaxSeg2Array = "CpeDegreeMaxSeg2Array";
        public static readonly string CpeDegreeAvgSeg2Array = "CpeDegreeAvgSeg2Array";

        /// <summary>
        /// This key's stored string is "Seg2RmsEvmTest", not the field name. The other three Seg2
        /// fail-status keys store their own names.
        /// </summary>
        public static readonly string Seg2RmsEvmFailStatus = "Seg2RmsEvmTest";
        public static readonly string Seg2FreqErrorFailStatus = "Seg2FreqErrorFailStatus";
        public static readonly string Seg2IQOffsetFailStatus = "Seg2IQOffsetFailStatus";
        public static readonly string Seg2ClockErrorFailStatus = "Seg2ClockErrorFailStatus";


        /// <summary>
        /// Second-segment per-channel arrays mirror the first-segment "Ch" list one for one, in the
        /// same order.
        /// </summary>
        public static readonly string StreamSeg2RmsEvmPassedArray = "StreamSeg2RmsEvmPassedArray";
        public static readonly string RmsEvmMaxChSeg2Array = "RmsEvmMaxChSeg2Array";
        public static readonly string RmsEvmAvgChSeg2Array = "RmsEvmAvgChSeg2Array";
        public static readonly string PeakEvmMaxChSeg2Array = "PeakEvmMaxChSeg2Array";
        public static readonly string PeakEvmAvgChSeg2Array = "PeakEvmAvgChSeg2Array";
        public static readonly string PilotEvmMaxChSeg2Array = "PilotEvmMaxChSeg2Array";
        public static readonly string PilotEvmAvgChSeg2Array = "PilotEvmAvgChSeg2Array";
        public static readonly string DataEvmMaxChSeg2Array = "DataEvmMaxChSeg2Array";
        public static readonly string DataEvmAvgChSeg2Array = "DataEvmAvgChSeg2Array";
        public static readonly string FreqErrMaxChSeg2Array = "FreqErrMaxChSeg2Array";
        public static readonly string FreqErrAvgChSeg2Array = "FreqErrAvgChSeg2Array";
        /// <summary>
        /// The second-segment ppm keys keep the same reordering as the first-segment ones: the
        /// stored strings read "FreqErrMaxPpmChSeg2Array" and "FreqErrAvgPpmChSeg2Array".
        /// </summary>
        public static readonly string FreqErrPpmMaxChSeg2Array = "FreqErrMaxPpmChSeg2Array";
        public static readonly string FreqErrPpmAvgChSeg2Array = "FreqErrAvgPpmChSeg2Array";
        public static readonly string SymClkErrMaxChSeg2Array = "SymClkErrMaxChSeg2Array";
        public static readonly string SymClkErrAvgChSeg2Array = "SymClkErrAvgChSeg2Array";
        public static readonly string IQOffsetMaxChSeg2Array = "IQOffsetMaxChSeg2Array";
        public static readonly string IQOffsetAvgChSeg2Array = "IQOffsetAvgChSeg2Array";
        public static readonly string IQGainImbalanceMaxChSeg2Array = "IQGainImbalanceMaxChSeg2Array";
        public static readonly string IQGainImbalanceAvgChSeg2Array = "IQGainImbalanceAvgChSeg2Array";
        public static readonly string IQQuadrErrorMaxChSeg2Array = "IQQuadrErrorMaxChSeg2Array";
        public static readonly string IQQuadrErrorAvgChSeg2Array = "IQQuadrErrorAvgChSeg2Array";
        public static readonly string IQTimingSkewMaxChSeg2Array = "IQTimingSkewMaxChSeg2Array";
        public static readonly string IQTimingSkewAvgChSeg2Array = "IQTimingSkewAvgChSeg2Array";
        public static readonly string CrossPwrMaxChSeg2Array = "CrossPwrMaxChSeg2Array";
        public static readonly string CrossPwrAvgChSeg2Array = "CrossPwrAvgChSeg2Array";
        public static readonly string SyncCorrMaxChSeg2Array = "SyncCorrMaxChSeg2Array";
        public static readonly string SyncCorrAvgChSeg2Array = "SyncCorrAvgChSeg2Array";
        public static readonly string AvgPwrMaxChSeg2Array = "AvgPwrMaxChSeg2Array";
        public static readonly string AvgPwrAvgChSeg2Array = "AvgPwrAvgChSeg2Array";
        public static readonly string PkPwrMaxChSeg2Array = "PkPwrMaxChSeg2Array";
        public static readonly string PkPwrAvgChSeg2Array = "PkPwrAvgChSeg2Array";
        public static readonly string TimeOffsetMaxChSeg2Array = "TimeOffsetMaxChSeg2Array";
        public static readonly string TimeOffsetAvgChSeg2Array = "TimeOffsetAvgChSeg2Array";
        public static readonly string EvmMeasuredDataVStrmSeg2Array = "EvmMeasuredDataVStrmSeg2Array";
        public static readonly string IEvmMeasuredDataVStrmSeg2Array = "IEvmMeasuredDataVStrmSeg2Array";
        public static readonly string QEvmMeasuredDataVStrmSeg2Array = "QEvmMeasuredDataVStrmSeg2Array";
        /// <summary>
        /// These two keys end in an underscore, like the front-panel keys, unlike the other result
        /// arrays.
        /// </summary>
        public static readonly string TraceStrmChListArray_ = "TraceStrmChListArray_";
        public static readonly string TraceStrmChSeg2ListArray_ = "TraceStrmChSeg2ListArray_";
        /// <summary>
        /// These second-segment data keys have no first-segment counterpart in this class.
        /// </summary>
        public static readonly string IQRawDataVSeg2 = "IQRawDataVSeg2";
        public static readonly string OFDM11acVHTSigBitVSeg2 = "OFDM11acVHTSigBitVSeg2";
        /// <summary>
        /// The channel matrix lists come as a first-segment and a second-segment key.
        /// </summary>
        public static readonly string ChanMatrixList = "ChanMatrixList";
        public static readonly string ChanMatrixSeg2List = "ChanMatrixSeg2List";
        /// <summary>
        /// The FFT SEM MIMO keys start with a lowercase letter, and the stored strings keep that
        /// spelling.
        /// </summary>
        public static readonly string fftSemMimoLimitTest = "fftSemMimoLimitTest";
        /// <summary>
        /// This key's stored string is "fftSemMimoTest", which differs from the field name, in the
        /// same way as the Seg2 RMS EVM fail-status key.
        /// </summary>
        public static readonly string fftSemMimoFailStatus = "fftSemMimoTest";
        /// <summary>
        /// Failed-points keys come as a plain and a "WithCenter" variant, followed by the info key.
        /// </summary>
        public static readonly string fftSemMimoFailedPoints = "fftSemMimoFailedPoints";
        public static readonly string fftSemMimoFailedPointsWithCenter = "fftSemMimoFailedPointsWithCenter";
        public static readonly string fftSemMimoInfo = "fftSemMimoInfo";
    }


}
