/*
 * Defines the RLRhoCdma1xev measurement setup names as string constants: keys made of the prefix
 * RLRhoCdma1xev_Meas_ plus a label, shorter display labels ending in _Display that mostly repeat
 * the key without its prefix, and two unit strings.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The class holds only public const strings, so it has no state and needs no instance. Each
    /// const value is copied into every assembly that references it when that assembly is built, so
    /// after changing a value here, those assemblies must be rebuilt to see the new text.
    /// </summary>
    public class NameStrings_RLRhoCdma1xev_Meas_MeasSetup
    {
        /// <summary>
        /// Each key is the prefix RLRhoCdma1xev_Meas_ followed by readable text. For example,
        /// AvgSlots is the prefix plus "Avg Slots", and that text equals AvgSlots_Display below.
        /// AvgMode has no matching _Display constant in this class.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_AvgMode = "RLRhoCdma1xev_Meas_Avg Mode";
        public const string RLRhoCdma1xev_Meas_AvgSlots = "RLRhoCdma1xev_Meas_Avg Slots";

        public const string RLRhoCdma1xev_Meas_MeasOffset = "RLRhoCdma1xev_Meas_Meas Offset";
        /// <summary>
        /// The key ends in "LastLook", but MeasOffset_Lastlook_Display holds "Meas Offset Lastlook"
        /// with a lower-case l. Prefix plus label therefore differs from this key in case, and an
        /// ordinal comparison between the two would not match.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_MeasOffset_LASTLOOK = "RLRhoCdma1xev_Meas_Meas Offset LastLook";

        /// <summary>
        /// This ST0_1 group and the ST2_3 group below do not share one member set.
        /// RRIPltPwrTolerance and DataChanGain exist only with the ST0_1 suffix. Code that walks
        /// both groups in parallel cannot assume each name has a partner.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_RMSEVMST01 = "RLRhoCdma1xev_Meas_RMS EVM ST0_1";
        public const string RLRhoCdma1xev_Meas_PeakEvmST01 = "RLRhoCdma1xev_Meas_Peak Evm ST0_1";
        public const string RLRhoCdma1xev_Meas_RhoST01 = "RLRhoCdma1xev_Meas_Rho ST0_1";
        public const string RLRhoCdma1xev_Meas_PeakCDEST01 = "RLRhoCdma1xev_Meas_Peak CDE ST0_1";
        public const string RLRhoCdma1xev_Meas_FreqErrorST01 = "RLRhoCdma1xev_Meas_Freq Error ST0_1";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST01 = "RLRhoCdma1xev_Meas_Pilot Offset ST0_1";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST01 = "RLRhoCdma1xev_Meas_Inactive CDP ST0_1";
        public const string RLRhoCdma1xev_Meas_RRIPltPwrToleranceST01 = "RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST01 = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST01 = "RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST01 = "RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_DataChanGainST01 = "RLRhoCdma1xev_Meas_Data Chan Gain ST0_1";

        /// <summary>
        /// The ST2_3 group has RRIChanGain, DSCChanGain, T2PTotal and AuxPilotGain, which have no
        /// ST0_1 form. It has no RRI/Plt Pwr Tolerance or Data Chan Gain entry, so the two groups
        /// have 12 and 14 keys.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_RMSEVMST23 = "RLRhoCdma1xev_Meas_RMS EVM ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakEvmST23 = "RLRhoCdma1xev_Meas_Peak Evm ST2_3";
        public const string RLRhoCdma1xev_Meas_RhoST23 = "RLRhoCdma1xev_Meas_Rho ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakCDEST23 = "RLRhoCdma1xev_Meas_Peak CDE ST2_3";
        public const string RLRhoCdma1xev_Meas_FreqErrorST23 = "RLRhoCdma1xev_Meas_Freq Error ST2_3";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST23 = "RLRhoCdma1xev_Meas_Pilot Offset ST2_3";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST23 = "RLRhoCdma1xev_Meas_Inactive CDP ST2_3";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST23 = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST23 = "RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_RRIChanGainST23 = "RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST23 = "RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_DSCChanGainST23 = "RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_T2PTotalST23 = "RLRhoCdma1xev_Meas_T2P Total ST2_3";
        public const string RLRhoCdma1xev_Meas_AuxPilotGainST23 = "RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3";

        /// <summary>
        /// Sync, long code mask and capture settings follow the same prefix-plus-label rule. For
        /// example, CaptureIntvl is the prefix plus "Capture Intvl", which matches
        /// CaptureIntvl_Display and uses CaptureIntvl_slots_Unit as its unit.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_SyncType = "RLRhoCdma1xev_Meas_Sync Type";
        public const string RLRhoCdma1xev_Meas_ILongCodeMask = "RLRhoCdma1xev_Meas_I Long Code Mask";
        public const string RLRhoCdma1xev_Meas_QLongCodeMask = "RLRhoCdma1xev_Meas_Q Long Code Mask";
        public const string RLRhoCdma1xev_Meas_ILongCodeMaskDummy = "RLRhoCdma1xev_Meas_I Long Code Mask Dummy";
        public const string RLRhoCdma1xev_Meas_QLongCodeMaskDummy = "RLRhoCdma1xev_Meas_Q Long Code Mask Dummy";
        public const string RLRhoCdma1xev_Meas_ActiveCodeChan = "RLRhoCdma1xev_Meas_Active Code Chan";
        public const string RLRhoCdma1xev_Meas_SyncStartSlt = "RLRhoCdma1xev_Meas_Sync Start Slt";
        public const string RLRhoCdma1xev_Meas_SyncStartSltState = "RLRhoCdma1xev_Meas_Sync Start Slt State";
        public const string RLRhoCdma1xev_Meas_CaptureIntvl = "RLRhoCdma1xev_Meas_Capture Intvl";

        /// <summary>
        /// Several channel labels contain "/" or "-": Pilot/RRI, ACK/DSC and Aux-Pilot. The gain
        /// key above writes "Aux Pilot" with a space, so the two names cannot be matched by shared
        /// text.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_PilotRRIChan = "RLRhoCdma1xev_Meas_Pilot/RRI Chan";
        public const string RLRhoCdma1xev_Meas_DRCChan = "RLRhoCdma1xev_Meas_DRC Chan";
        public const string RLRhoCdma1xev_Meas_ACKChan = "RLRhoCdma1xev_Meas_ACK Chan";
        public const string RLRhoCdma1xev_Meas_DataChan = "RLRhoCdma1xev_Meas_Data Chan";
        public const string RLRhoCdma1xev_Meas_RRIChan = "RLRhoCdma1xev_Meas_RRI Chan";
        public const string RLRhoCdma1xev_Meas_ACKDSCChan = "RLRhoCdma1xev_Meas_ACK/DSC Chan";
        public const string RLRhoCdma1xev_Meas_AuxPilotChan = "RLRhoCdma1xev_Meas_Aux-Pilot Chan";

        /// <summary>
        /// DataChanST23 is a separate key from DataChan. It differs by the " ST2_3" suffix and
        /// pairs with DataChanST23_Display.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_DataChanST23 = "RLRhoCdma1xev_Meas_Data Chan ST2_3";

        /// <summary>
        /// Spectrum and the I/Q offset key follow the prefix-plus-label rule. The "/" in "I/Q" is
        /// part of the string value.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_Spectrum = "RLRhoCdma1xev_Meas_Spectrum";
        public const string RLRhoCdma1xev_Meas_EVMResultIQOffset = "RLRhoCdma1xev_Meas_EVM Result I/Q Offset";

        /// <summary>
        /// Like the sync start slot pair, Active Set Th has a companion key whose text adds "
        /// State".
        /// </summary>
        public const string RLRhoCdma1xev_Meas_ActiveSetTh = "RLRhoCdma1xev_Meas_Active Set Th";
        public const string RLRhoCdma1xev_Meas_ActiveSetThState = "RLRhoCdma1xev_Meas_Active Set Th State";
        public const string RLRhoCdma1xev_Meas_ChipRate = "RLRhoCdma1xev_Meas_Chip Rate";
        public const string RLRhoCdma1xev_Meas_FilterAlpha = "RLRhoCdma1xev_Meas_Filter Alpha";
        public const string RLRhoCdma1xev_Meas_MultiChannelEstimator = "RLRhoCdma1xev_Meas_Multi Channel Estimator";
        public const string RLRhoCdma1xev_Meas_TimingEstimation = "RLRhoCdma1xev_Meas_Timing Estimation";
        public const string RLRhoCdma1xev_Meas_FreqErrorTolRange = "RLRhoCdma1xev_Meas_Freq Error Tol Range";

        /// <summary>
        /// Display labels are the key text without the prefix. For example, MeasOffset_Display is
        /// "Meas Offset", and prefixing it gives exactly the MeasOffset key.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_AvgSlots_Display = "Avg Slots";
        public const string RLRhoCdma1xev_Meas_MeasOffset_Display = "Meas Offset";
        public const string RLRhoCdma1xev_Meas_MeasOffset_Lastlook_Display = "Meas Offset Lastlook";

        /// <summary>
        /// These labels match the ST0_1 keys one for one, including the "/" in "RRI/Plt Pwr
        /// Tolerance".
        /// </summary>
        public const string RLRhoCdma1xev_Meas_RMSEVMST01_Display = "RMS EVM ST0_1";
        public const string RLRhoCdma1xev_Meas_PeakEvmST01_Display = "Peak Evm ST0_1";
        public const string RLRhoCdma1xev_Meas_RhoST01_Display = "Rho ST0_1";
        public const string RLRhoCdma1xev_Meas_PeakCDEST01_Display = "Peak CDE ST0_1";
        public const string RLRhoCdma1xev_Meas_FreqErrorST01_Display = "Freq Error ST0_1";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST01_Display = "Pilot Offset ST0_1";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST01_Display = "Inactive CDP ST0_1";
        public const string RLRhoCdma1xev_Meas_RRIPltPwrToleranceST01_Display = "RRI/Plt Pwr Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST01_Display = "Active CDP Tolerance ST0_1";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST01_Display = "DRC Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST01_Display = "ACK Chan Gain ST0_1";
        public const string RLRhoCdma1xev_Meas_DataChanGainST01_Display = "Data Chan Gain ST0_1";

        /// <summary>
        /// These labels match the 14 ST2_3 keys one for one.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_RMSEVMST23_Display = "RMS EVM ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakEvmST23_Display = "Peak Evm ST2_3";
        public const string RLRhoCdma1xev_Meas_RhoST23_Display = "Rho ST2_3";
        public const string RLRhoCdma1xev_Meas_PeakCDEST23_Display = "Peak CDE ST2_3";
        public const string RLRhoCdma1xev_Meas_FreqErrorST23_Display = "Freq Error ST2_3";
        public const string RLRhoCdma1xev_Meas_PilotOffsetST23_Display = "Pilot Offset ST2_3";
        public const string RLRhoCdma1xev_Meas_InactiveCDPST23_Display = "Inactive CDP ST2_3";
        public const string RLRhoCdma1xev_Meas_ActiveCDPToleranceST23_Display = "Active CDP Tolerance ST2_3";
        public const string RLRhoCdma1xev_Meas_DRCChanGainST23_Display = "DRC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_RRIChanGainST23_Display = "RRI Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_ACKChanGainST23_Display = "ACK Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_DSCChanGainST23_Display = "DSC Chan Gain ST2_3";
        public const string RLRhoCdma1xev_Meas_T2PTotalST23_Display = "T2P Total ST2_3";
        public const string RLRhoCdma1xev_Meas_AuxPilotGainST23_Display = "Aux Pilot Gain ST2_3";

        public const string RLRhoCdma1xev_Meas_SyncType_Display = "Sync Type";
        public const string RLRhoCdma1xev_Meas_ILongCodeMask_Display = "I Long Code Mask";
        public const string RLRhoCdma1xev_Meas_QLongCodeMask_Display = "Q Long Code Mask";
        /// <summary>
        /// Here the member name puts Dummy after _Display, unlike the keys, which end in Dummy. The
        /// string values still end in " Dummy", so they match the Dummy keys once the prefix is
        /// removed.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_ILongCodeMask_DisplayDummy = "I Long Code Mask Dummy";
        public const string RLRhoCdma1xev_Meas_QLongCodeMask_DisplayDummy = "Q Long Code Mask Dummy";
        public const string RLRhoCdma1xev_Meas_ActiveCodeChan_Display = "Active Code Chan";
        public const string RLRhoCdma1xev_Meas_SyncStartSlt_Display = "Sync Start Slt";
        public const string RLRhoCdma1xev_Meas_SyncStartSltState_Display = "Sync Start Slt State";
        public const string RLRhoCdma1xev_Meas_CaptureIntvl_Display = "Capture Intvl";

        /// <summary>
        /// Channel display labels keep the same punctuation as their keys, so adding the prefix
        /// reproduces each channel key exactly.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_PilotRRIChan_Display = "Pilot/RRI Chan";
        public const string RLRhoCdma1xev_Meas_DRCChan_Display = "DRC Chan";
        public const string RLRhoCdma1xev_Meas_ACKChan_Display = "ACK Chan";
        public const string RLRhoCdma1xev_Meas_DataChan_Display = "Data Chan";
        public const string RLRhoCdma1xev_Meas_RRIChan_Display = "RRI Chan";
        public const string RLRhoCdma1xev_Meas_ACKDSCChan_Display = "ACK/DSC Chan";
        public const string RLRhoCdma1xev_Meas_AuxPilotChan_Display = "Aux-Pilot Chan";

        /// <summary>
        /// This label is paired with the DataChanST23 key above.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_DataChanST23_Display = "Data Chan ST2_3";

        public const string RLRhoCdma1xev_Meas_Spectrum_Display = "Spectrum";
        public const string RLRhoCdma1xev_Meas_EVMResultIQOffset_Display = "EVM Result I/Q Offset";

        /// <summary>
        /// From here on, labels for Chip Rate, Filter Alpha, Multi Channel Estimator, Timing
        /// Estimation and Freq Error Tol Range each reproduce their key when prefixed.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_ActiveSetTh_Display = "Active Set Th";
        public const string RLRhoCdma1xev_Meas_ActiveSetThState_Display = "Active Set Th State";
        public const string RLRhoCdma1xev_Meas_ChipRate_Display = "Chip Rate";
        public const string RLRhoCdma1xev_Meas_FilterAlpha_Display = "Filter Alpha";
        /// <summary>
        /// The two IF gain labels have no key constant in this class. Their text has no space
        /// before "AutoMan" or "State", so prefixing them does not follow the spacing of any key
        /// here.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_IFGainAutoMan_Display = "IF GainAutoMan";
        public const string RLRhoCdma1xev_Meas_IFGainState_Display = "IF GainState";
        public const string RLRhoCdma1xev_Meas_MultiChannelEstimator_Display = "Multi Channel Estimator";
        public const string RLRhoCdma1xev_Meas_TimingEstimation_Display = "Timing Estimation";
        public const string RLRhoCdma1xev_Meas_FreqErrorTolRange_Display = "Freq Error Tol Range";

        /// <summary>
        /// The two unit constants hold the same value, "slots". Because C# compares strings by
        /// value, a comparison against either constant matches text taken from the other.
        /// </summary>
        public const string RLRhoCdma1xev_Meas_MeasOffset_slots_Unit = "slots";
        public const string RLRhoCdma1xev_Meas_CaptureIntvl_slots_Unit = "slots";
    }
}
