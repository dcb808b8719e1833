/*
 * Supplies fixed display-name keys for LTE measurement result windows and a helper that tags one
 * of those keys with a component carrier index. GetRightName leaves a key unchanged when the index
 * is outside 0 to 4 or the key is one of the exempt kinds (No Data and the cross-CC results). Keys
 * that begin with the group words Demod, MIMO or Layer get the carrier label inserted after that
 * word. Any other key gets the label put in front of it.
 */
namespace BriroDor.Measurements.Lte
{
    public sealed class DisplayNames
    {
        /// <summary>
        /// Return the display name labelled with the component carrier index
        /// </summary>
        public static string GetRightName(string lteKey, int carrierIndex)
        {
            // Only indices 0 through 4 are labelled. Anything else, such as 5 or -1, returns the
            // key as given. A null key with an in-range index throws a NullReferenceException at
            // the first StartsWith call.
            if (carrierIndex > 4 || carrierIndex < 0)
                return lteKey;
            // Replace rewrites every occurrence of the word, not just the leading one, though in
            // the shown keys it appears only at the start. For example, "Demod IQ Meas1" with
            // index 2 becomes "Demod CC2 IQ Meas1".
            if (lteKey.StartsWith("Demod"))
                return lteKey.Replace("Demod", string.Format("Demod CC{0}", carrierIndex));
            if (lteKey.StartsWith("MIMO"))
                return lteKey.Replace("MIMO", string.Format("MIMO CC{0}", carrierIndex));
            if (lteKey.StartsWith("Layer"))
                return lteKey.Replace("Layer", string.Format("Layer CC{0}", carrierIndex));
            // These checks only run for keys that start with none of the three group words. A key
            // matching a group word is labelled before the exemptions are reached.
            if (lteKey.StartsWith(NoData))
                return lteKey;
            // The cross-CC results span all carriers, so they keep their name with no carrier
            // label.
            if (lteKey.StartsWith(CrossCCSummary1) || lteKey.StartsWith(CrossCCInbandEmission1))
                return lteKey;
            // This is the fallback for keys with no group prefix. For example, "Spectrum1" with
            // index 1 becomes "CC1 Spectrum1", including the space after the label.
            return string.Format("CC{0} ", carrierIndex) + lteKey;
        }

        /// <summary>
        /// These keys match no group prefix, so GetRightName labels them with a leading "CCn ". The
        /// exception is NoData, which is returned unchanged.
        /// </summary>
        public const string Spectrum1 = "Spectrum1";
        public const string InstSpectrum1 = "Inst Spectrum1";
        public const string SearchTime1 = "Search Time1";
        public const string Time1 = "Time1";
        public const string RawMainTime1 = "Raw Main Time1";
        public const string NoData = "No Data";

        /// <summary>
        /// These keys begin with Demod, so a carrier index turns, for example, "Demod Freq Err Per
        /// Slot1" into "Demod CC3 Freq Err Per Slot1".
        /// </summary>
        public const string CommonTrackingError1 = "Demod Common Tracking Error1";
        public const string FreqErrorPerSlot = "Demod Freq Err Per Slot1";
        public const string IqOffsetPerSlot = "Demod IQ Offset Per Slot1";
        public const string InBandEmissions = "Demod In-band Emissions1";

        #region UPLINK_DEMOD
        /// <summary>
        /// Uplink demodulation keys all start with "Demod", so the carrier label is inserted after
        /// that word.
        /// </summary>
        public const string ULIqMeas1 = "Demod IQ Meas1";
        public const string ULIqRef1 = "Demod IQ Ref1";
        public const string ULIqMeasTime1 = "Demod IQ Meas Time1";
        public const string ULIqRefTime1 = "Demod IQ Ref Time1";
        public const string ULIqFreqMeas1 = "Demod IQ Freq Meas1";
        public const string ULIqFreqRef1 = "Demod IQ Freq Ref1";
        public const string ULDetectedAllocations1 = "Demod Detected Allocations Time1";
        public const string ULAntennaBeamPattern = "Demod Antenna Beam Pattern1";
        public const string ULDerotatedIqMeas1 = "Demod Derotated IQ Meas1";
        public const string ULDerotatedIqRef1 = "Demod Derotated IQ Ref1";
        public const string ULDerotatedIqMeasTime1 = "Demod Derotated IQ Meas Time1";
        public const string ULDerotatedIqRefTime1 = "Demod Derotated IQ Ref Time1";
        public const string ULErrorVectorTime1 = "Demod Error Vector Time1";
        public const string ULRmsErrorVectorTime1 = "Demod RMS Error Vector Time1";
        public const string ULErrorVectorSpectrum1 = "Demod Error Vector Spectrum1";
        public const string ULRmsErrorVectorSpectrum1 = "Demod RMS Error Vector Spectrum1";
        public const string ULRbErrorMagSpectrum1 = "Demod RB Error Mag Spectrum1";
        public const string ULRbErrorMagTime1 = "Demod RB Error Mag Time1";
        public const string ULRbPowerSpectrum1 = "Demod RB Power Spectrum1";
        public const string ULRbPowerTime1 = "Demod RB Power Time1";
        #endregion UPLINK_DEMOD

        #region DOWNLINK_DEMOD
        /// <summary>
        /// Most downlink keys start with "Layer" and get the label after it, for example "Layer CC0
        /// IQ Meas1".
        /// </summary>
        public const string DLIqMeas1 = "Layer IQ Meas1";
        public const string DLIqRef1 = "Layer IQ Ref1";
        public const string DLIqMeasTime1 = "Layer IQ Meas Time1";
        public const string DLIqRefTime1 = "Layer IQ Ref Time1";
        public const string DLIqFreqMeas1 = "Layer IQ Freq Meas1";
        public const string DLIqFreqRef1 = "Layer IQ Freq Ref1";
        public const string DLDetectedAllocations1 = "Layer Detected Allocations Time1";
        public const string DLAntennaBeamPattern = "Layer Antenna Beam Pattern1";
        public const string DLErrorVectorTime1 = "Layer Error Vector Time1";
        public const string DLRmsErrorVectorTime1 = "Layer RMS Error Vector Time1";
        public const string DLErrorVectorSpectrum1 = "Layer Error Vector Spectrum1";
        public const string DLRmsErrorVectorSpectrum1 = "Layer RMS Error Vector Spectrum1";
        /// <summary>
        /// Unlike the rest of this group, this value starts with "Demod", so it is labelled through
        /// the Demod branch rather than the Layer branch.
        /// </summary>
        public const string DLCommonTrackingError1 = "Demod Common Tracking Error1";
        public const string DLRbErrorMagSpectrum1 = "Layer RB Error Mag Spectrum1";
        public const string DLRbErrorMagTime1 = "Layer RB Error Mag Time1";
        public const string DLRbPowerSpectrum1 = "Layer RB Power Spectrum1";
        public const string DLRbPowerTime1 = "Layer RB Power Time1";
        #endregion DOWNLINK_DEMOD

        #region Demod SZ Win Forms

        /// <summary>
        /// Tabular result keys use the same prefixes as the plots, so they are labelled through the
        /// Demod or Layer branch as their value begins.
        /// </summary>
        public const string ErrorSummary1 = "Demod Error Summary1";
        public const string FrameSummary1 = "Demod Frame Summary1";
        public const string ULSymbolTable1 = "Demod Symbol Table1";
        public const string DLSymbolTable1 = "Layer Symbol Table1";
        public const string DecodedSymbolTable = "Demod Decoded Symbol Table1";
        public const string Cw0DecodedSymbolTable = "Demod CW0 Decoded Symbol Table1";
        public const string DlDecodeInfo = "Demod DL Decode Info1";
        public const string UlDecodeInfo = "Demod UL Decode Info1";
        public const string UERSWeights = "Layer UE-specific RS Weights1";
        public const string EqChanFreqResp1 = "Demod Eq Chan Freq Resp1";
        public const string InstEqChanFreqResp1 = "Demod Inst Eq Chan Freq Resp1";
        public const string EqChanFreqRespDiff1 = "Demod Eq Chan Freq Resp Diff1";
        public const string InstEqChanFreqRespDiff1 = "Demod Inst Eq Chan Freq Resp Diff1";
        public const string EqImpulseResponse1 = "Demod Eq Impulse Response1";
        public const string PerSlotEqChanFreqResp = "Demod Per Slot Eq Chan Freq Resp1";
        /// <summary>
        /// Keys starting with "MIMO" take the MIMO branch, for example "MIMO CC1 Info Table1".
        /// </summary>
        public const string MimoInfoTable1 = "MIMO Info Table1";
        public const string MimoChanFreqResp1 = "MIMO Eq Chan Freq Resp1";
        public const string MimoChanFreqRespDiff1 = "MIMO Eq Chan Freq Resp Diff1";
        public const string MimoEqImpulseResponse1 = "MIMO Eq Impulse Response1";
        public const string MimoCommonTrackingError = "MIMO Common Tracking Error1";

        #endregion Demod SZ Win Forms

        #region CROSS_CC_RESULTS

        /// <summary>
        /// Both values are matched by GetRightName's exemption check, so they never carry a carrier
        /// label.
        /// </summary>
        public const string CrossCCSummary1 = "Cross-CC Summary1";
        public const string CrossCCInbandEmission1 = "Cross-CC In-band Emissions1";

        #endregion CROSS_CC_RESULTS

        #region MEAS_PLUGINS

        /// <summary>
        /// Adjacent channel power summary keys match no group prefix, so a valid carrier index adds
        /// a leading "CCn " to them.
        /// </summary>
        public const string ACPSummary = "Acp Summary Trc";
        public const string ACPSummary1 = "Acp Summary Trc1";
        public const string ACPSummary2 = "Acp Summary Trc2";
        public const string ACPSummary3 = "Acp Summary Trc3";
        public const string ACPSummary4 = "Acp Summary Trc4";
        public const string ACPSummary5 = "Acp Summary Trc5";
        public const string ACPSummary6 = "Acp Summary Trc6";

        /// <summary>
        /// Occupied bandwidth summary keys are handled like the ACP ones: they are prefixed with
        /// "CCn " when the index is in range.
        /// </summary>
        public const string OBWSummary1 = "Obw Summary Trc1";
        public const string OBWSummary2 = "Obw Summary Trc2";
        public const string OBWSummary3 = "Obw Summary Trc3";
        public const string OBWSummary4 = "Obw Summary Trc4";
        public const string OBWSummary5 = "Obw Summary Trc5";
        public const string OBWSummary6 = "Obw Summary Trc6";
        public const string OBWSummary = "Obw Summary Trc";

        #endregion MEAS_PLUGINS
    }
}
