namespace BriroDor.Measurements.WlanEvm
{
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Specifies the types of traces available for the EVM measurement.
    /// </summary>
    public enum ViewSelect
    {
        /// <summary>
        /// Shows the measured constellation of the symbols of one sub-carrier in a polar graph.
        /// </summary>
        [ScpiName("POLar"), GuiName("IQ Measured Polar Graph")]
        POLAR = 1,
        /// <summary>
        /// Shows the error vector of one sub-carrier in a polar graph.
        /// </summary>
        [ScpiName("IQERror"), GuiName("I/Q Error")]
        IQERROR,
        /// <summary>
        /// Shows the error in magnitude and error in phase of the symbols over sub-carrier and symbol.
        /// </summary>
        [ScpiName("OFDM"), GuiName("OFDM Error")]
        OFDM,
        /// <summary>
        /// Shows the demodulated bit information for every sub-carrier and symbol.
        /// </summary>
        [ScpiName("DBITs"), GuiName("Demod Bits")]
        DEMODBITS,
        /// <summary>
        /// Displays the numerical results of the measurement.
        /// </summary>
        [ScpiName("NRESults"), GuiName("Numeric Results")]
        NRESULTS,
        /// <summary>
        /// Displays header information of the received data burst.
        /// </summary>
        [ScpiName("BHTSiginfo"), GuiName("Burst Info")]
        BurstInfo,
        /// <summary>
        /// Displays the error in frequency of the carriers in the preamble symbols.
        /// </summary>
        [ScpiName("PFERror"), GuiName("Preamble Freq Error")]
        PFERror,
        /// <summary>
        /// Displays the estimated I/Q offset for the whole burst of each receive antenna in comparison with the I/Q offset of each transmit antenna.
        /// </summary>
        [ScpiName("IQIMpair"), GuiName("IQ Impairment")]
        IQIMpair,
        /// <summary>
        /// Shows the measured constellation of the symbols of one sub-carrier and one stream in a polar graph.
        /// </summary>
        [ScpiName("IQPMimo"), GuiName("Stream IQ Polar")]
        IQPMimo,
        /// <summary>
        /// Shows the frequency response, or channel estimation, between all the transmit and receive antenna channels.
        /// </summary>
        [ScpiName("FRMimo"), GuiName("Frequency Response")]
        FRMimo,
        /// <summary>
        /// Shows the error vector magnitude of all streams over sub-carrier data tones, excluding the pilot tones.
        /// </summary>
        [ScpiName("EVCMimo"), GuiName("Stream EVM Vs. Carrier")]
        EVCMimo,
        /// <summary>
        /// Shows the error vector magnitude of one stream over all symbols.
        /// </summary>
        [ScpiName("EVSMimo"), GuiName("Stream EVM Vs. Symbol")]
        EVSMimo,
        /// <summary>
        /// Shows a table of numerical results for each stream.
        /// </summary>
        [ScpiName("STSMimo"), GuiName("Stream Results Summary")]
        STSMimo,
        /// <summary>
        /// Shows a table of numerical results for each channel.
        /// </summary>
        [ScpiName("CHSMimo"), GuiName("Channel Results Summary")]
        CHSMimo,
        /// <summary>
        /// Shows each channel as well as the overall EVM matrix results.
        /// </summary>
        [ScpiName("CHMMimo"), GuiName("Channel Matrix")]
        CHMMimo,
        /// <summary>
        /// Shows results as a bar chart for each stream.
        /// </summary>
        [ScpiName("BIMimo"), GuiName("Stream Burst Info")]
        BIMimo,
        /// <summary>
        /// Shows the equalizer impulse response.
        /// </summary>
        [ScpiName("EIRMimo"), GuiName("Eq Impl Resp")]
        EIMimo,
        /// <summary>
        /// Shows spectral emission mask limits.
        /// </summary>
        [ScpiName("SEMMimo"), GuiName("Fft Sem")]
        SEMMimo,
        /// <summary>
        /// Shows spectral emission mask relative limits.
        /// </summary>
        [ScpiName("SEMLimit"), GuiName("Fft Sem Reltive Limit")]
        RELSem,
        /// <summary>
        /// Shows the spectrum flatness for each Channel.
        /// </summary>
        [ScpiName("SFMimo"), GuiName("Spectral Flatness")]
        SFMimo,
        /// <summary>
        /// Used for defining upper limits for Spectral Flatness
        /// </summary>
        [ScpiName("SUPMimo"), GuiName("Flatness Upper Limit")]
        FUPMimo,
        /// <summary>
        /// Used for defining lower limits for Spectral Flatness
        /// </summary>
        [ScpiName("SLWMimo"), GuiName("Flatness Lower Limit")]
        FLWMimo,
        /// <summary>
        /// Displays the user information summary of the measurement
        /// </summary>
        [ScpiName("USERinfo"), GuiName("User Info Summary")]
        USERinfo,
        /// <summary>
        /// Displays the unused tone error of the measurement
        /// </summary>
        [ScpiName("UTERror"), GuiName("Unused Tone Error")]
        UTERror,
    }

    /// <summary>
    /// Defines the X position of the haircross in the graph. The values are 0, 5 and 10 rather than
    /// consecutive, so Center sits halfway between Left and Right. Code that stores or compares the
    /// numeric value must use these numbers, and a new position placed between them needs an
    /// explicit value. The SCPI names follow the usual mixed-case form, where the uppercase part is
    /// the short form, so "CENTer" accepts CENT or CENTER.
    /// </summary>
    public enum XRefPosition
    {
        /// X position = Left. The haircross is placed at the left side of the graph.
        [ScpiName("LEFT")]
        Left = 0,
        /// X position = Center. The haircross is placed at the center of the graph.
        [ScpiName("CENTer")]
        Center = 5,
        /// X position = Right. The haircross is placed at the right side of the graph.
        [ScpiName("RIGHt")]
        Right = 10,
    }

    /// <summary>
    /// Defines the Y position of the haircross in the graph. As with the X position, the values are
    /// 0, 5 and 10, so Center is halfway between Top and Bottom. Inserting a member without an
    /// explicit value would number it one above the member before it, for example 6 after Center,
    /// and could collide with a later explicit value.
    /// </summary>
    public enum YRefPosition
    {
        /// Y position = Top. The haircross is placed at the top of the graph.
        [ScpiName("TOP")]
        Top = 0,
        /// Y position = Center. The haircross is placed at the center of the graph.
        [ScpiName("CENTer")]
        Center = 5,
        /// Y position = Bottom. The haircross is placed at the bottom of the graph.
        [ScpiName("BOTTom")]
        Bottom = 10,
    }

    /// <summary>
    /// Indicates whether the summary graph data was computed
    /// </summary>
    public enum YesNoDisplay
    {
        /// No indicates summary Graphs were not computed
        [GuiName("N")]
        No = 0,
        /// Yes indicates summary Graphs were computed
        [GuiName("Y")]
        Yes = 1,
        /// Unknown indicates unknown if summary Graphs were computed
        [GuiName("Unknown")]
        Unknown = 2,
    }

}
