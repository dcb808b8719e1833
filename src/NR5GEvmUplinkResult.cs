#region -> Used Assemblies <-
using Keysight.Ccl.Api.UI;
#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// The enum type control which measurement results are displayed(able to choose) for NR Uplink Evm measurement
    /// </summary>
    public enum NR5GEvmUplinkResult
    {
        /// <summary>
        /// Shows the measured spectrum.
        /// </summary>
        [GuiName("Spectrum")]
        Spectrum1,

        /// <summary>
        /// Shows the instantaneous spectrum.
        /// </summary>
        [GuiName("Inst Spectrum")]
        Inst_Spectrum1,

        /// <summary>        
        /// The search capture time used
        /// </summary>
        [GuiName("Search Time")]
        Search_Time1,

        /// <summary>
        /// Shows measured time domain points for the Search IQ data.
        /// </summary>
        [GuiName("Time")]
        Time1,

        /// <summary>
        /// Shows measured time domain points for the Main IQ data.
        /// </summary>
        [GuiName("Raw Main Time")]
        Raw_Main_Time1,

        /// <summary>
        /// Measured IQ constellation after demodulation. Members here take implicit ordinals, so
        /// inserting or reordering anywhere above shifts the numeric value of every later member.
        /// </summary>
        [GuiName("IQ Meas")]
        Demod_IQ_Meas1,

        /// <summary>
        /// Reference IQ constellation, the ideal counterpart of Demod_IQ_Meas1. The GuiName text is
        /// what the display shows, so renaming the member leaves the visible label unchanged.
        /// </summary>
        [GuiName("IQ Ref")]
        Demod_IQ_Ref1,

        /// <summary>
        /// Measured IQ data plotted against time rather than as a constellation.
        /// </summary>
        [GuiName("IQ Meas Time")]
        Demod_IQ_Meas_Time1,

        /// <summary>
        /// Reference IQ data plotted against time, pairing with Demod_IQ_Meas_Time1.
        /// </summary>
        [GuiName("IQ Ref Time")]
        Demod_IQ_Ref_Time1,

        /// <summary>
        /// Measured IQ data in the frequency domain.
        /// </summary>
        [GuiName("IQ Freq Meas")]
        Demod_IQ_Freq_Meas1,

        /// <summary>
        /// Reference IQ data in the frequency domain, pairing with Demod_IQ_Freq_Meas1.
        /// </summary>
        [GuiName("IQ Freq Ref")]
        Demod_IQ_Freq_Ref1,

        /// <summary>
        /// Shows Time Domain allocations that were detected for the capture.
        /// </summary>
        [GuiName("Detected Allocations")]
        Demod_Detected_Allocations_Time1,

        /// <summary>
        /// The member name carries a Demod_ prefix and a trailing 1 like its neighbours, but the
        /// GuiName has neither, so the display label must be matched on the attribute text, not on
        /// the identifier.
        /// </summary>
        [GuiName("Antenna Beam Pattern")]
        Demod_Antenna_Beam_Pattern1,

        /// <summary>
        /// Error Vector(in time).
        /// </summary>
        [GuiName("Error Vector Time")]
        Demod_Error_Vector_Time1,

        /// <summary>
        /// Rms Error Vector(in time).
        /// </summary>
        [GuiName("RMS Error Vector Time")]
        Demod_RMS_Error_Vector_Time1,

        /// <summary>
        /// Error Vector(in freq).
        /// </summary>
        [GuiName("Error Vector Spectrum")]
        Demod_Error_Vector_Spectrum1,

        /// <summary>
        /// Rms Error Vector(in freq).
        /// </summary>
        [GuiName("RMS Error Vector Spectrum")]
        Demod_RMS_Error_Vector_Spectrum1,

        /// <summary>
        /// Common tracking error.
        /// </summary>
        [GuiName("Common Tracking Error")]
        Demod_Common_Tracking_Error1,

        /// <summary>
        /// Resource Block Error Vector Magnitude in frequency domain.
        /// </summary>
        [GuiName("RB Error Mag Spectrum")]
        Demod_RB_Error_Mag_Spectrum1,

        /// <summary>
        /// Resource Block Error Vector Magnitude in time domain.
        /// </summary>
        [GuiName("RB Error Mag Time")]
        Demod_RB_Error_Mag_Time1,

        /// <summary>
        /// Resource Block Power in frequency domain.
        /// </summary>
        [GuiName("RB Power Spectrum")]
        Demod_RB_Power_Spectrum1,

        /// <summary>
        /// Resource Block Power in time domain.
        /// </summary>
        [GuiName("RB Power Time")]
        Demod_RB_Power_Time1,

        /// <summary>
        /// Frequency error in Per Slot.
        /// </summary>
        [GuiName("Freq Error Per Slot")]
        Demod_Freq_Err_Per_Slot1,

        /// <summary>
        /// IQ Offset Per Slot.
        /// </summary>
        [GuiName("IQ Offset Per Slot")]
        Demod_IQ_Offset_Per_Slot1,

        /// <summary>
        /// Inband Emission in Per slot.
        /// </summary>
        [GuiName("In-band Emissions")]
        Demod_Inband_Emissions1,

        /// <summary>
        /// Cross-Carrier In-band Emissions in Per slot.
        /// </summary>
        [GuiName("Cross-Carrier In-band Emissions")]
        CrossCC_Inband_Emissions1,

        /// <summary>
        /// A table containing a summary of the RMS and peak error measurements.
        /// </summary>
        [GuiName("Error Summary")]
        Demod_Error_Summary1,

        /// <summary>
        /// Table of statistical measurements summed over the captured Frame.
        /// </summary>
        [GuiName("Frame Summary")]
        Demod_Frame_Summary1,

        /// <summary>
        /// Table of statistical measurements summed across multiple component carriers.
        /// </summary>
        [GuiName("Cross-Carrier Summary")]
        CrossCC_Summary1,

        /// <summary>
        /// The symbols of the first slot independent of the resource block
        /// </summary>
        [GuiName("Symbols")]
        Demod_Symbol_Table1,

        /// <summary>
        /// The symbols of the first slot that match the decoded resource block
        /// </summary>
        [GuiName("Decoded Symbol Table")]
        Demod_Decoded_Symbol_Table1,

        /// <summary>
        /// Report Uplink resource decode information.
        /// </summary>
        [GuiName("UL Decode Info")]
        Demod_UL_Decode_Info1,

        /// <summary>
        /// The time-averaged equalizer channel frequency response magnitude vs subcarrier
        /// </summary>
        [GuiName("Eq Ch Freq Resp")]
        Demod_Eq_Chan_Freq_Resp1,

        /// <summary>
        /// The instantaneous equalizer channel frequency response magnitude vs subcarrier
        /// </summary>
        [GuiName("Inst Eq Ch Freq Resp")]
        Demod_Inst_Eq_Chan_Freq_Resp1,

        /// <summary>
        /// The time averaged difference between the equalizer channel frequency response and the initialized/copied channel frequency response vs subcarrier
        /// </summary>
        [GuiName("Eq Ch Freq Resp Diff")]
        Demod_Eq_Chan_Freq_Resp_Diff1,

        /// <summary>
        /// The time difference between the equalizer channel frequency response and the initialized/copied channel frequency response vs subcarrier
        /// </summary>
        [GuiName("Inst Eq Ch Freq Resp Diff")]
        Demod_Inst_Eq_Chan_Freq_Resp_Diff1,

        /// <summary>
        /// The measurement and reference waveform EQ Impulse Response vs time
        /// </summary>
        [GuiName("EQ Impulse Response")]
        Demod_Eq_Impulse_Response1,

        /// <summary>
        /// The equalizer channel frequency response magnitude vs subcarrier per slot
        /// </summary>
        [GuiName("Eq Ch Freq Resp Per Slot")]
        Demod_Per_Slot_Eq_Chan_Freq_Resp1,

        /// <summary>
        /// Report the Acp Summary data of Trace 1
        /// </summary>
        [GuiName("Acp Summary For Trace1")]
        Acp_Summary_Trc1,

        /// <summary>
        /// Report the Acp Summary data of Trace 2
        /// </summary>
        [GuiName("Acp Summary For Trace2")]
        Acp_Summary_Trc2,

        /// <summary>
        /// Report the Acp Summary data of Trace 3
        /// </summary>
        [GuiName("Acp Summary For Trace3")]
        Acp_Summary_Trc3,

        /// <summary>
        /// Report the Acp Summary data of Trace 4
        /// </summary>
        [GuiName("Acp Summary For Trace4")]
        Acp_Summary_Trc4,

        /// <summary>
        /// Report the Acp Summary data of Trace 5
        /// </summary>
        [GuiName("Acp Summary For Trace5")]
        Acp_Summary_Trc5,

        /// <summary>
        /// Report the Acp Summary data of Trace 6
        /// </summary>
        [GuiName("Acp Summary For Trace6")]
        Acp_Summary_Trc6,

        /// <summary>
        /// Report the Acp Summary data of Trace 7
        /// </summary>
        [GuiName("Acp Summary For Trace7")]
        Acp_Summary_Trc7,

        /// <summary>
        /// Report the Acp Summary data of Trace 8
        /// </summary>
        [GuiName("Acp Summary For Trace8")]
        Acp_Summary_Trc8,

        /// <summary>
        /// Report the Acp Summary data of Trace 9
        /// </summary>
        [GuiName("Acp Summary For Trace9")]
        Acp_Summary_Trc9,

        /// <summary>
        /// Report the Obw Summary data of Trace 1
        /// </summary>
        [GuiName("Obw Summary For Trace1")]
        Obw_Summary_Trc1,

        /// <summary>
        /// Report the Obw Summary data of Trace 2
        /// </summary>
        [GuiName("Obw Summary For Trace2")]
        Obw_Summary_Trc2,

        /// <summary>
        /// Report the Obw Summary data of Trace 3
        /// </summary>
        [GuiName("Obw Summary For Trace3")]
        Obw_Summary_Trc3,

        /// <summary>
        /// Report the Obw Summary data of Trace 4
        /// </summary>
        [GuiName("Obw Summary For Trace4")]
        Obw_Summary_Trc4,

        /// <summary>
        /// Report the Obw Summary data of Trace 5
        /// </summary>
        [GuiName("Obw Summary For Trace5")]
        Obw_Summary_Trc5,

        /// <summary>
        /// Report the Obw Summary data of Trace 6
        /// </summary>
        [GuiName("Obw Summary For Trace6")]
        Obw_Summary_Trc6,

        /// <summary>
        /// Report the Obw Summary data of Trace 7
        /// </summary>
        [GuiName("Obw Summary For Trace7")]
        Obw_Summary_Trc7,

        /// <summary>
        /// Report the Obw Summary data of Trace 8
        /// </summary>
        [GuiName("Obw Summary For Trace8")]
        Obw_Summary_Trc8,

        /// <summary>
        /// Report the Obw Summary data of Trace 9
        /// </summary>
        [GuiName("Obw Summary For Trace9")]
        Obw_Summary_Trc9,

        /// <summary>
        /// Includes info on the mkers that are (and are not)searched at
        /// </summary>
        [GuiName("Marker Table")]
        Marker_Table,

        /// <summary>
        /// No data to display
        /// </summary>
        [GuiName("No Data")]
        No_Data,

        /// <summary>
        /// De-rotated Uplink IQ Meas after equalized for NB-IoT
        /// </summary>
        [GuiName("De-rotated IQ Meas (NB-IoT)")]
        Demod_Derotated_IQ_Meas1,

        /// <summary>
        /// De-rotated Uplink IQ Reference after equalized for NB-IoT
        /// </summary>
        [GuiName("De-rotated IQ Ref (NB-IoT)")]
        Demod_Derotated_IQ_Ref1,

        /// <summary>
        /// De-rotated Uplink IQ Meas Time data after equalized for NB-IoT
        /// </summary>
        [GuiName("De-rotated IQ Meas Time (NB-IoT)")]
        Demod_Derotated_IQ_Meas_Time1,

        /// <summary>
        /// De-rotated Uplink IQ Reference Time data after equalized for NB-IoT
        /// </summary>
        [GuiName("De-rotated IQ Ref Time (NB-IoT)")]
        Demod_Derotated_IQ_Ref_Time1,
    };
}
