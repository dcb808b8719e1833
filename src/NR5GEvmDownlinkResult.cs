/*
 * Enumerates the result kinds a measurement can produce, one member per trace or table, each
 * tagged through the GuiName attribute with the label it carries on screen. Only Spectrum1 is
 * given a value (0). Every later member takes the previous value plus one, so a member's number is
 * its position in the list, running from 0 up to 66 for the last. Inserting or reordering members
 * therefore renumbers every member that follows, while appending after the last member leaves all
 * existing numbers unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements
{
    #region // DataEvent Related
    // Measurement's Format Data
    public enum NR5GEvmDownlinkResult
    {
        // Strings are used on screen
        [Keysight.Ccl.Api.UI.GuiName("Spectrum")]
        Spectrum1 = 0,

        /// <summary>
        /// Implicit numbering starts here: Inst_Spectrum1 is 1, Search_Time1 is 2, Time1 is 3 and
        /// Raw_Main_Time1 is 4.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Inst Spectrum")]
        Inst_Spectrum1,

        [Keysight.Ccl.Api.UI.GuiName("Search Time")]
        Search_Time1,

        [Keysight.Ccl.Api.UI.GuiName("Time")]
        Time1,

        [Keysight.Ccl.Api.UI.GuiName("Raw Main Time")]
        Raw_Main_Time1,

        /// <summary>
        /// The layer IQ and error-vector members run from 5 (Layer_IQ_Meas1) to 16
        /// (Layer_RMS_Error_Vector_Spectrum1). The on-screen label comes only from the attribute
        /// text, which here drops the Layer prefix and the trailing 1.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("IQ Meas")]
        Layer_IQ_Meas1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Ref")]
        Layer_IQ_Ref1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Meas Time")]
        Layer_IQ_Meas_Time1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Ref Time")]
        Layer_IQ_Ref_Time1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Freq Meas")]
        Layer_IQ_Freq_Meas1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Freq Ref")]
        Layer_IQ_Freq_Ref1,

        [Keysight.Ccl.Api.UI.GuiName("Detected Allocations")]
        Layer_Detected_Allocations_Time1,

        [Keysight.Ccl.Api.UI.GuiName("Antenna Beam Pattern")]
        Layer_Antenna_Beam_Pattern1,

        [Keysight.Ccl.Api.UI.GuiName("Error Vector Time")]
        Layer_Error_Vector_Time1,

        [Keysight.Ccl.Api.UI.GuiName("RMS Error Vector Time")]
        Layer_RMS_Error_Vector_Time1,

        [Keysight.Ccl.Api.UI.GuiName("Error Vector Spectrum")]
        Layer_Error_Vector_Spectrum1,

        [Keysight.Ccl.Api.UI.GuiName("RMS Error Vector Spectrum")]
        Layer_RMS_Error_Vector_Spectrum1,

        /// <summary>
        /// Demod_Common_Tracking_Error1 is 17, and the RB, per-slot and cross-carrier members after
        /// it continue from 18 up to 27.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Common Tracking Error")]
        Demod_Common_Tracking_Error1,

        [Keysight.Ccl.Api.UI.GuiName("RB Error Mag Spectrum")]
        Layer_RB_Error_Mag_Spectrum1,

        [Keysight.Ccl.Api.UI.GuiName("RB Error Mag Time")]
        Layer_RB_Error_Mag_Time1,

        [Keysight.Ccl.Api.UI.GuiName("RB Power Spectrum")]
        Layer_RB_Power_Spectrum1,

        [Keysight.Ccl.Api.UI.GuiName("RB Power Time")]
        Layer_RB_Power_Time1,

        [Keysight.Ccl.Api.UI.GuiName("Freq Error Per Slot")]
        Demod_Freq_Err_Per_Slot1,

        [Keysight.Ccl.Api.UI.GuiName("IQ Offset Per Slot")]
        Demod_IQ_Offset_Per_Slot1,

        [Keysight.Ccl.Api.UI.GuiName("Cross-CC In-band Emissions")]
        CrossCC_Inband_Emission1,

        [Keysight.Ccl.Api.UI.GuiName("Error Summary")]
        Demod_Error_Summary1,

        [Keysight.Ccl.Api.UI.GuiName("Frame Summary")]
        Demod_Frame_Summary1,

        [Keysight.Ccl.Api.UI.GuiName("Cross-Carrier Summary")]
        CrossCC_Summary1,

        /// <summary>
        /// Member name and label can differ in wording, as Layer_Symbol_Table1 (28) shows as
        /// Symbols. Renaming a member changes neither its label nor its number.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Symbols")]
        Layer_Symbol_Table1,

        [Keysight.Ccl.Api.UI.GuiName("Decoded Symbol Table")]
        Demod_CW0_Decoded_Symbol_Table1,

        [Keysight.Ccl.Api.UI.GuiName("DL Decode Info")]
        Demod_DL_Decode_Info1,

        [Keysight.Ccl.Api.UI.GuiName("UE-RS Weights")]
        Layer_UEspecific_RS_Weights1,

        [Keysight.Ccl.Api.UI.GuiName("Eq Ch Freq Resp")]
        Demod_Eq_Chan_Freq_Resp1,

        [Keysight.Ccl.Api.UI.GuiName("Inst Eq Ch Freq Resp")]
        Demod_Inst_Eq_Chan_Freq_Resp1,

        [Keysight.Ccl.Api.UI.GuiName("Eq Ch Freq Resp Diff")]
        Demod_Eq_Chan_Freq_Resp_Diff1,

        [Keysight.Ccl.Api.UI.GuiName("Inst Eq Ch Freq Resp Diff")]
        Demod_Inst_Eq_Chan_Freq_Resp_Diff1,

        [Keysight.Ccl.Api.UI.GuiName("EQ Impulse Response")]
        Demod_Eq_Impulse_Response1,

        [Keysight.Ccl.Api.UI.GuiName("Eq Ch Freq Resp Per Slot")]
        Demod_Per_Slot_Eq_Chan_Freq_Resp1,

        /// <summary>
        /// The MIMO members take 38 to 42. Their labels differ from those of the Demod members
        /// above, for example Common Track Error at 42 against Common Tracking Error at 17, and Eq
        /// Impulse Resp against EQ Impulse Response.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Info Table")]
        MIMO_Info_Table1,

        [Keysight.Ccl.Api.UI.GuiName("Ch Freq Resp")]
        MIMO_Eq_Chan_Freq_Resp1,

        [Keysight.Ccl.Api.UI.GuiName("Ch Freq Resp Diff")]
        MIMO_Eq_Chan_Freq_Resp_Diff1,

        [Keysight.Ccl.Api.UI.GuiName("Eq Impulse Resp")]
        MIMO_Eq_Impulse_Response1,

        [Keysight.Ccl.Api.UI.GuiName("Common Track Error")]
        MIMO_Common_Tracking_Error1,

        /// <summary>
        /// The nine ACP summary members occupy 43 to 51, so trace n maps to 42 + n; for example,
        /// Acp_Summary_Trc4 is 46.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace1")]
        Acp_Summary_Trc1,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace2")]
        Acp_Summary_Trc2,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace3")]
        Acp_Summary_Trc3,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace4")]
        Acp_Summary_Trc4,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace5")]
        Acp_Summary_Trc5,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace6")]
        Acp_Summary_Trc6,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace7")]
        Acp_Summary_Trc7,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace8")]
        Acp_Summary_Trc8,

        [Keysight.Ccl.Api.UI.GuiName("Acp Summary For Trace9")]
        Acp_Summary_Trc9,

        /// <summary>
        /// The nine OBW summary members occupy 52 to 60, so trace n maps to 51 + n; for example,
        /// Obw_Summary_Trc9 is 60.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace1")]
        Obw_Summary_Trc1,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace2")]
        Obw_Summary_Trc2,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace3")]
        Obw_Summary_Trc3,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace4")]
        Obw_Summary_Trc4,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace5")]
        Obw_Summary_Trc5,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace6")]
        Obw_Summary_Trc6,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace7")]
        Obw_Summary_Trc7,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace8")]
        Obw_Summary_Trc8,

        [Keysight.Ccl.Api.UI.GuiName("Obw Summary For Trace9")]
        Obw_Summary_Trc9,

        /// <summary>
        /// Marker_Table is 61 and, unlike the per-result members above, has no numeric suffix.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("Marker Table")]
        Marker_Table,

        /// <summary>
        /// No_Data is 62. It sits before the NB-IoT members rather than at the end, so those four
        /// take 63 to 66.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("No Data")]
        No_Data,

        /// <summary>
        /// The four de-rotated NB-IoT members are 63 to 66, with Layer_Derotated_IQ_Ref_Time1 last.
        /// A member added after it would take 67 without shifting any existing value.
        /// </summary>
        [Keysight.Ccl.Api.UI.GuiName("De-rotated IQ Meas (NB-IoT)")]
        Layer_Derotated_IQ_Meas1,

        [Keysight.Ccl.Api.UI.GuiName("De-rotated IQ Ref (NB-IoT)")]
        Layer_Derotated_IQ_Ref1,

        [Keysight.Ccl.Api.UI.GuiName("De-rotated IQ Meas Time (NB-IoT)")]
        Layer_Derotated_IQ_Meas_Time1,

        [Keysight.Ccl.Api.UI.GuiName("De-rotated IQ Ref Time (NB-IoT)")]
        Layer_Derotated_IQ_Ref_Time1
    }
    #endregion
}
