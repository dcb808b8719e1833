/*
 * Defines the LTE-Advanced measurement vocabulary: two parallel enums list the downlink and uplink
 * result views, a static class holds the setup-setting keys as string constants, and small enums
 * cover sync type, carrier selection, power view and interference placement. Each enum member
 * carries GuiName and/or ScpiName attributes from Keysight.Ccl.Api.UI that pair it with a display
 * label and an instrument command token. There is no shared state and no required call order. The
 * main rule to keep is that the implicit numeric values of the two result enums follow declaration
 * order.
 */
using System.Runtime.InteropServices;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    #region LTE-Adv Measurment Types

    // DownLink Result types.
    public enum LteAdvEvmDownlinkResult
    {
        /// <summary>
        /// No member has an explicit value, so each value is its position counting from 0:
        /// Spectrum1 is 0, Inst_Spectrum1 is 1, and so on to 66 for the last member. Inserting or
        /// reordering a member shifts the value of every member after it.
        /// </summary>
        [GuiName("Spectrum")]
        Spectrum1,

        [GuiName("Inst Spectrum")]
        Inst_Spectrum1,

        [GuiName("Search Time")]
        Search_Time1,

        [GuiName("Time")]
        Time1,

        [GuiName("Raw Main Time")]
        Raw_Main_Time1,

        /// <summary>
        /// The downlink list uses a Layer_ prefix at positions where the uplink enum uses Demod_,
        /// yet both show the same label text. Code that matches by identifier must handle both
        /// spellings.
        /// </summary>
        [GuiName("IQ Meas")]
        Layer_IQ_Meas1,

        [GuiName("IQ Ref")]
        Layer_IQ_Ref1,

        [GuiName("IQ Meas Time")]
        Layer_IQ_Meas_Time1,

        [GuiName("IQ Ref Time")]
        Layer_IQ_Ref_Time1,

        [GuiName("IQ Freq Meas (LTE)")]
        Layer_IQ_Freq_Meas1,

        [GuiName("IQ Freq Ref (LTE)")]
        Layer_IQ_Freq_Ref1,

        [GuiName("Detected Allocations")]
        Layer_Detected_Allocations_Time1,

        [GuiName("Antenna Beam Pattern (LTE)")]
        Layer_Antenna_Beam_Pattern1,

        [GuiName("Error Vector Time")]
        Layer_Error_Vector_Time1,

        [GuiName("RMS Error Vector Time")]
        Layer_RMS_Error_Vector_Time1,

        [GuiName("Error Vector Spectrum")]
        Layer_Error_Vector_Spectrum1,

        [GuiName("RMS Error Vector Spectrum")]
        Layer_RMS_Error_Vector_Spectrum1,

        [GuiName("Common Tracking Error (LTE)")]
        Demod_Common_Tracking_Error1,

        [GuiName("RB Error Mag Spectrum")]
        Layer_RB_Error_Mag_Spectrum1,

        [GuiName("RB Error Mag Time")]
        Layer_RB_Error_Mag_Time1,

        [GuiName("RB Power Spectrum")]
        Layer_RB_Power_Spectrum1,

        [GuiName("RB Power Time")]
        Layer_RB_Power_Time1,

        [GuiName("Freq Error Per Slot (LTE)")]
        Demod_Freq_Err_Per_Slot1,

        [GuiName("IQ Offset Per Slot (LTE)")]
        Demod_IQ_Offset_Per_Slot1,

        /// <summary>
        /// At value 24 this is the first point where the two enums diverge: the uplink enum puts
        /// Demod_Inband_Emissions1 here and CrossCC_Inband_Emissions1 at 25. A downlink value
        /// therefore can't be cast straight to the uplink enum from this point on.
        /// </summary>
        [GuiName("Cross-CC In-band Emissions (LTE)")]
        CrossCC_Inband_Emission1,

        [GuiName("Error Summary")]
        Demod_Error_Summary1,

        [GuiName("Frame Summary")]
        Demod_Frame_Summary1,

        [GuiName("Cross-Carrier Summary (LTE)")]
        CrossCC_Summary1,

        [GuiName("Symbols (LTE)")]
        Layer_Symbol_Table1,

        [GuiName("Decoded Symbol Table (LTE)")]
        Demod_CW0_Decoded_Symbol_Table1,

        [GuiName("DL Decode Info (LTE)")]
        Demod_DL_Decode_Info1,

        [GuiName("UE-RS Weights (LTE)")]
        Layer_UEspecific_RS_Weights1,

        [GuiName("Eq Ch Freq Resp (LTE)")]
        Demod_Eq_Chan_Freq_Resp1,

        [GuiName("Inst Eq Ch Freq Resp (LTE)")]
        Demod_Inst_Eq_Chan_Freq_Resp1,

        [GuiName("Eq Ch Freq Resp Diff (LTE)")]
        Demod_Eq_Chan_Freq_Resp_Diff1,

        [GuiName("Inst Eq Ch Freq Resp Diff (LTE)")]
        Demod_Inst_Eq_Chan_Freq_Resp_Diff1,

        [GuiName("EQ Impulse Response (LTE)")]
        Demod_Eq_Impulse_Response1,

        [GuiName("Eq Ch Freq Resp Per Slot (LTE)")]
        Demod_Per_Slot_Eq_Chan_Freq_Resp1,

        /// <summary>
        /// These five MIMO members exist only in the downlink enum, at values 38 to 42. They are
        /// one reason shared names such as Marker_Table end up with different values in the two
        /// enums.
        /// </summary>
        [GuiName("Info Table")]
        MIMO_Info_Table1,

        [GuiName("Ch Freq Resp")]
        MIMO_Eq_Chan_Freq_Resp1,

        [GuiName("Ch Freq Resp Diff")]
        MIMO_Eq_Chan_Freq_Resp_Diff1,

        [GuiName("Eq Impulse Resp")]
        MIMO_Eq_Impulse_Response1,

        [GuiName("Common Track Error")]
        MIMO_Common_Tracking_Error1,

        /// <summary>
        /// The nine ACP trace members are contiguous at values 43 to 51, so trace n is
        /// Acp_Summary_Trc1 plus (n − 1); for example, Trc4 is 43 + 3 = 46. A member inserted
        /// inside this run would break that relation.
        /// </summary>
        [GuiName("Acp Summary For Trace1 (LTE)")]
        Acp_Summary_Trc1,

        [GuiName("Acp Summary For Trace2 (LTE)")]
        Acp_Summary_Trc2,

        [GuiName("Acp Summary For Trace3 (LTE)")]
        Acp_Summary_Trc3,

        [GuiName("Acp Summary For Trace4 (LTE)")]
        Acp_Summary_Trc4,

        [GuiName("Acp Summary For Trace5 (LTE)")]
        Acp_Summary_Trc5,

        [GuiName("Acp Summary For Trace6 (LTE)")]
        Acp_Summary_Trc6,

        [GuiName("Acp Summary For Trace7 (LTE)")]
        Acp_Summary_Trc7,

        [GuiName("Acp Summary For Trace8 (LTE)")]
        Acp_Summary_Trc8,

        [GuiName("Acp Summary For Trace9 (LTE)")]
        Acp_Summary_Trc9,

        /// <summary>
        /// The OBW trace run follows directly at values 52 to 60. Trace n is Obw_Summary_Trc1 plus
        /// (n − 1), e.g. Trc9 = 52 + 8 = 60.
        /// </summary>
        [GuiName("Obw Summary For Trace1 (LTE)")]
        Obw_Summary_Trc1,

        [GuiName("Obw Summary For Trace2 (LTE)")]
        Obw_Summary_Trc2,

        [GuiName("Obw Summary For Trace3 (LTE)")]
        Obw_Summary_Trc3,

        [GuiName("Obw Summary For Trace4 (LTE)")]
        Obw_Summary_Trc4,

        [GuiName("Obw Summary For Trace5 (LTE)")]
        Obw_Summary_Trc5,

        [GuiName("Obw Summary For Trace6 (LTE)")]
        Obw_Summary_Trc6,

        [GuiName("Obw Summary For Trace7 (LTE)")]
        Obw_Summary_Trc7,

        [GuiName("Obw Summary For Trace8 (LTE)")]
        Obw_Summary_Trc8,

        [GuiName("Obw Summary For Trace9 (LTE)")]
        Obw_Summary_Trc9,

        /// <summary>
        /// Marker_Table is 61 here but 56 in the uplink enum, and No_Data is 62 here against 57
        /// there. The same name alone doesn't give the same number.
        /// </summary>
        [GuiName("Marker Table")]
        Marker_Table,
        [GuiName("No Data")]
        No_Data,
        /// <summary>
        /// The four NB-IoT de-rotated IQ members come after No_Data, at values 63 to 66. Adding
        /// members only at the end keeps every earlier value unchanged.
        /// </summary>
        [GuiName("De-rotated IQ Meas (NB-IoT)")]
        Layer_Derotated_IQ_Meas1,
        [GuiName("De-rotated IQ Ref (NB-IoT)")]
        Layer_Derotated_IQ_Ref1,
        [GuiName("De-rotated IQ Meas Time (NB-IoT)")]
        Layer_Derotated_IQ_Meas_Time1,
        [GuiName("De-rotated IQ Ref Time (NB-IoT)")]
        Layer_Derotated_IQ_Ref_Time1,

    };

    // Uplink Result types.
    public enum LteAdvEvmUplinkResult
    {
        /// <summary>
        /// Values again follow declaration order from 0, ending at 61. Entries 0 through 23 match
        /// the downlink enum value for value, even where the identifier prefix differs.
        /// </summary>
        [GuiName("Spectrum")]
        Spectrum1,
        [GuiName("Inst Spectrum")]
        Inst_Spectrum1,
        [GuiName("Search Time")]
        Search_Time1,
        [GuiName("Time")]
        Time1,
        [GuiName("Raw Main Time")]
        Raw_Main_Time1,
        [GuiName("IQ Meas")]
        Demod_IQ_Meas1,
        [GuiName("IQ Ref")]
        Demod_IQ_Ref1,
        [GuiName("IQ Meas Time")]
        Demod_IQ_Meas_Time1,
        [GuiName("IQ Ref Time")]
        Demod_IQ_Ref_Time1,
        [GuiName("IQ Freq Meas")]
        Demod_IQ_Freq_Meas1,
        [GuiName("IQ Freq Ref")]
        Demod_IQ_Freq_Ref1,
        [GuiName("Detected Allocations")]
        Demod_Detected_Allocations_Time1,
        [GuiName("Antenna Beam Pattern (LTE)")]
        Demod_Antenna_Beam_Pattern1,
        [GuiName("Error Vector Time")]
        Demod_Error_Vector_Time1,
        [GuiName("RMS Error Vector Time")]
        Demod_RMS_Error_Vector_Time1,
        [GuiName("Error Vector Spectrum")]
        Demod_Error_Vector_Spectrum1,
        [GuiName("RMS Error Vector Spectrum")]
        Demod_RMS_Error_Vector_Spectrum1,
        [GuiName("Common Tracking Error (LTE)")]
        Demod_Common_Tracking_Error1,
        [GuiName("RB Error Mag Spectrum")]
        Demod_RB_Error_Mag_Spectrum1,
        [GuiName("RB Error Mag Time")]
        Demod_RB_Error_Mag_Time1,
        [GuiName("RB Power Spectrum")]
        Demod_RB_Power_Spectrum1,
        [GuiName("RB Power Time")]
        Demod_RB_Power_Time1,
        [GuiName("Freq Error Per Slot (LTE)")]
        Demod_Freq_Err_Per_Slot1,
        [GuiName("IQ Offset Per Slot (LTE)")]
        Demod_IQ_Offset_Per_Slot1,
        /// <summary>
        /// This member has no downlink counterpart and occupies value 24. It pushes
        /// Demod_Error_Summary1 to 26 here against 25 in the downlink enum.
        /// </summary>
        [GuiName("In-band Emissions")]
        Demod_Inband_Emissions1,
        [GuiName("Cross-Carrier In-band Emissions (LTE)")]
        CrossCC_Inband_Emissions1,
        [GuiName("Error Summary")]
        Demod_Error_Summary1,
        [GuiName("Frame Summary")]
        Demod_Frame_Summary1,
        [GuiName("Cross-Carrier Summary (LTE)")]
        CrossCC_Summary1,
        [GuiName("Symbols (LTE)")]
        Demod_Symbol_Table1,
        [GuiName("Decoded Symbol Table (LTE)")]
        Demod_Decoded_Symbol_Table1,
        [GuiName("UL Decode Info (LTE)")]
        Demod_UL_Decode_Info1,
        [GuiName("Eq Ch Freq Resp (LTE)")]
        Demod_Eq_Chan_Freq_Resp1,
        [GuiName("Inst Eq Ch Freq Resp (LTE)")]
        Demod_Inst_Eq_Chan_Freq_Resp1,
        [GuiName("Eq Ch Freq Resp Diff (LTE)")]
        Demod_Eq_Chan_Freq_Resp_Diff1,
        [GuiName("Inst Eq Ch Freq Resp Diff (LTE)")]
        Demod_Inst_Eq_Chan_Freq_Resp_Diff1,
        [GuiName("EQ Impulse Response (LTE)")]
        Demod_Eq_Impulse_Response1,
        [GuiName("Eq Ch Freq Resp Per Slot (LTE)")]
        Demod_Per_Slot_Eq_Chan_Freq_Resp1,
        /// <summary>
        /// The uplink ACP trace run sits at 38 to 46 because this enum has no MIMO block. Trace n
        /// is still Acp_Summary_Trc1 plus (n − 1), e.g. Trc3 = 40.
        /// </summary>
        [GuiName("Acp Summary For Trace1 (LTE)")]
        Acp_Summary_Trc1,
        [GuiName("Acp Summary For Trace2 (LTE)")]
        Acp_Summary_Trc2,
        [GuiName("Acp Summary For Trace3 (LTE)")]
        Acp_Summary_Trc3,
        [GuiName("Acp Summary For Trace4 (LTE)")]
        Acp_Summary_Trc4,
        [GuiName("Acp Summary For Trace5 (LTE)")]
        Acp_Summary_Trc5,
        [GuiName("Acp Summary For Trace6 (LTE)")]
        Acp_Summary_Trc6,
        [GuiName("Acp Summary For Trace7 (LTE)")]
        Acp_Summary_Trc7,
        [GuiName("Acp Summary For Trace8 (LTE)")]
        Acp_Summary_Trc8,
        [GuiName("Acp Summary For Trace9 (LTE)")]
        Acp_Summary_Trc9,
        [GuiName("Obw Summary For Trace1 (LTE)")]
        Obw_Summary_Trc1,
        [GuiName("Obw Summary For Trace2 (LTE)")]
        Obw_Summary_Trc2,
        [GuiName("Obw Summary For Trace3 (LTE)")]
        Obw_Summary_Trc3,
        [GuiName("Obw Summary For Trace4 (LTE)")]
        Obw_Summary_Trc4,
        [GuiName("Obw Summary For Trace5 (LTE)")]
        Obw_Summary_Trc5,
        [GuiName("Obw Summary For Trace6 (LTE)")]
        Obw_Summary_Trc6,
        [GuiName("Obw Summary For Trace7 (LTE)")]
        Obw_Summary_Trc7,
        [GuiName("Obw Summary For Trace8 (LTE)")]
        Obw_Summary_Trc8,
        [GuiName("Obw Summary For Trace9 (LTE)")]
        Obw_Summary_Trc9,
        /// <summary>
        /// Here Marker_Table is 56 and No_Data is 57, five below the downlink values. The gap
        /// equals the five MIMO members the uplink list lacks.
        /// </summary>
        [GuiName("Marker Table")]
        Marker_Table,
        [GuiName("No Data")]
        No_Data,
        /// <summary>
        /// Appended after No_Data at values 58 to 61, matching the downlink approach of adding at
        /// the end.
        /// </summary>
        [GuiName("De-rotated IQ Meas (NB-IoT)")]
        Demod_Derotated_IQ_Meas1,
        [GuiName("De-rotated IQ Ref (NB-IoT)")]
        Demod_Derotated_IQ_Ref1,
        [GuiName("De-rotated IQ Meas Time (NB-IoT)")]
        Demod_Derotated_IQ_Meas_Time1,
        [GuiName("De-rotated IQ Ref Time (NB-IoT)")]
        Demod_Derotated_IQ_Ref_Time1,

    };
    #endregion

    // every setup measurement setting should have an entry here.
    public static class LteAdvNameStringModeSetup
    {
        #region Setup NameString (aka TraceInfo) to object mapping

        // Math Measurements
        public const string CenterFrequencyAuto = "CenterFrequencyAuto";

        // LTE Measurements
        public const string CenterFreqOffset = "CenterFreqOffset";
        /// <summary>
        /// Each constant's string value, not its identifier, is the key, so a rename must keep the
        /// string if existing lookups are to still match.
        /// </summary>
        public const string NumComponentCarriers = "NumComponentCarriers";
        public const string NumComponentCarriersAtSetup = "NumComponentCarriersAtSetup";
        public const string SelectedComponentCarrier = "SelectedComponentCarrier";
        public const string ComponentCarrierFreqOffsetArray = "ComponentCarrierFreqOffsetArray";
        /// <summary>
        /// The identifier ends in Array but the string value does not ("ModeDemodLTEBW"). The two
        /// can't be derived from each other.
        /// </summary>
        public const string ModeDemodLTEBWArray = "ModeDemodLTEBW";
        public const string ModeDemodLTEMirrorSpectrumArray = "ModeDemodLTEMirrorSpectrumArray";
        public const string ModeDemodLTEFixedEQModeArray = "ModeDemodLTEFixedEQModeArray";
        public const string ModeDemodLTEFixedEQRegArray = "ModeDemodLTEFixedEQRegArray";
        public const string LteAdvRFBW = "LteAdvRFBW";
        public const string LteAdvRFBWCenterFrequency = "LteAdvRFBWCenterFrequency";
        /// <summary>
        /// As with the LTE bandwidth key, the Array suffix appears only in the identifier and not
        /// in the stored string.
        /// </summary>
        public const string ModeUlDlAllocArray = "ModeUlDlAlloc";
        public const string ModeDwGPUpLenConfigArray = "ModeDwGPUpLenConfig";
        public const string MeasureCarrier = "MeasureCarrier";
        public const string InterferencePwrPresent = "InterferencePwrPresent";
        public const string InterferenceFreqOffset = "InterferenceFreqOffset";
        public const string InterferenceSpan = "InterferenceSpan";
        public const string InterferenceOffsetSide = "InterferenceOffsetSide";
        public const string InterferenceRegion = "InterferenceRegion";
        public const string SubBlockBandWidth = "SubBlockBandWidth";
        public const string SubBlockCenterFreq = "SubBlockCenterFreq";
        public const string SubBlockGap = "SubBlockGap";
        public const string ImportComponentCarrier = "ImportComponentCarrier";
        public const string TddConfigRelativeToComponentCarrier = "TddConfigRelativeToComponentCarrier";
        public const string FrequencyValueFormatter = "FrequencyValueFormatter";
        /// <summary>
        /// Unlike the keys above, the next three values contain spaces and hyphens. Any code that
        /// builds these keys from identifiers or expects single-word tokens will not match them.
        /// </summary>
        public const string MultiCarrActiveCCNumber = "Multi-Carrier Active CC Number";
        public const string CurrentComponentCarrier = "Current Component Carrier";
        public const string ActualRFCenterFrequency = "Actual RF Center Frequency";
        public const string PresetToUlDlConfig = "PresetToUlDlConfig";
        public const string PresetToDwGPUpLenConfig = "PresetToDwGPUpLenConfig";
        public const string ComponentCarrierConfigPreset = "ComponentCarrierConfigPreset";
        public const string MaxBsRfBw = "MaxBsRfBw";
        public const string ChanSpacingDelta = "ChanSpacingDelta";
        public const string ETC1MaxCarriers = "ETC1MaxCarriers";
        public const string ETC1ChannelBw = "ETC1ChannelBw";
        public const string ETC1ChannelBwNarrow = "ETC1ChannelBwNarrow";
        public const string ETC2MaxCarriers = "ETC2MaxCarriers";
        public const string ETC2CarrierBwArray = "ETC2CarrierBwArray";
        public const string ETC2CarrierSide = "ETC2CarrierSide";
        public const string ETC3ChannelBw = "ETC3ChannelBw";
		#endregion
	}

    /// <summary>
    /// Values start at 1, so default(LteCevmDlSyncType), which is 0, matches no named member. An
    /// uninitialised field of this type will not equal PSS or RS.
    /// </summary>
    public enum LteCevmDlSyncType
    {
        [ScpiName("PSS")]
        [GuiName("P-SS")]
        PSS = 1,
        [ScpiName("RS")]
        [GuiName("C-RS")]
        RS = 2,
    }

    /// <summary>
    /// This is the extended carrier selection
    /// </summary>
    public enum LteAdvExtendedCarrier
    {
        /// <summary>
        /// All is −1, so it stays outside the range of carrier indices. A negative value can serve
        /// as the all-carriers case without clashing with CC0.
        /// </summary>
        [ScpiName("ALL")]
        [GuiName("All")]
        All = -1,
        /// <summary>
        /// Each CCn member has value n, so a carrier index from 0 to 4 casts directly to its
        /// member. Because CC0 is 0, default(LteAdvExtendedCarrier) is CC0, not All.
        /// </summary>
        [ScpiName("CC0")]
        [GuiName("CC0")]
        CC0 = 0,
        [ScpiName("CC1")]
        [GuiName("CC1")]
        CC1 = 1,
        [ScpiName("CC2")]
        [GuiName("CC2")]
        CC2 = 2,
        [ScpiName("CC3")]
        [GuiName("CC3")]
        CC3 = 3,
        [ScpiName("CC4")]
        [GuiName("CC4")]
        CC4 = 4,
    }
    public enum LteAdvPowerViewSelection
    {
        /// <summary>
        /// Like the sync type, this enum starts at 1, so its default value 0 names neither view.
        /// </summary>
        [ScpiName("PRESult")]
        [GuiName("Power Results")]
        PowerResults = 1,
        [ScpiName("CINFormation")]
        [GuiName("Carrier Info")]
        CarrierInfo = 2,
    }

    public enum LteAdvInterferenceOffsetSide
    {
        /// <summary>
        /// Positive is 0 and thus the default. These members carry only a ScpiName, with no
        /// GuiName.
        /// </summary>
        [ScpiName("POSitive")]
        Positive = 0,
        [ScpiName("NEGative")]
        Negative = 1,
    }

    public enum LteAdvInterferenceRegionType
    {
        [ScpiName("OUTer")]
        [GuiName("Outer")]
        Outer = 0,
        [ScpiName("INNer")]
        [GuiName("Inner")]
        Inner = 1,
        // The guard region lies beyond the outer carrier edges, i.e. Outer.
        [ScpiName("OUTer")]
        [GuiName("Outer")]
        InGuard = Outer,
        /// <summary>
        /// Each alias shares a value with its target (InGuard with Outer as 0, IntraLte with Inner
        /// as 1), so a value alone can't tell them apart. Converting 1 back to a name may yield
        /// either Inner or IntraLte, and a switch can't list both as separate cases. Because each
        /// alias repeats its target's ScpiName and GuiName, the attached text is the same whichever
        /// name a lookup resolves to.
        /// </summary>
        [ScpiName("INNer")]
        [GuiName("Inner")]
        IntraLte = Inner,
    }
}
