namespace BriroDor.Measurements.WlanOfdm
{
    using Keysight.Ccl.Api.UI;
    using BriroDor.Types;
    using Keysight.SA.Data;

    /// <summary>
    /// Specifies the Channel Estimation Training.
    /// </summary>
    public enum OfdmEqTraining
    {
        /// <summary>
        /// Sets the channel estimation training using the channel estimation symbols within the packet.
        /// </summary>
        [ScpiName("CHANnel")]
        ChanEst = 0,
        /// <summary>
        /// Sets the channel estimation training using the channel estimation symbols within the packet and also the data symbols.
        /// </summary>
        [ScpiName("CDATa")]
        ChanEstData,
    }

    /// <summary>
    /// Specifies the wlan standard configurations primarily to support 802.11 but also to support HiperLan2.
    /// </summary>
    public enum OfdmStandards
    {
        /// <summary>
        /// Specifies the 802.11a Standard.
        /// </summary>
        [ScpiName("I11AGOFDM")]
        Sta80211a = 0,
        /// <summary>
        /// Specifies the Hiperlan2 Standard.
        /// </summary>
        [ScpiName("HIPERLAN2")]
        StaHIPERLAN2,
        /// <summary>
        /// Specifies the 802.11g DSSS-OFDM Standard.
        /// </summary>
        [ScpiName("I11GDSSSOFDM")]
        Sta80211gCCKOFDM,
        /// <summary>
        /// Specifies the 802.11a (Turbo) Standard.
        /// </summary>
        [ScpiName("I11AGTURBO")]
        Sta80211aTurbo,
        /// <summary>
        /// Specifies the ASTM DSRC Standard.
        /// </summary>
        [ScpiName("I11PDSRC")]
        StaAstmDsrc,
        /// <summary>
        /// Specifies the 802.11j (turbo 10) Standard.
        /// </summary>
        [ScpiName("I11J10MHZ")]
        Sta80211jHalf,
    }

    /// <summary>
    ///Specifies the modulation format of the sub-carriers in the OFDM signal.</summary>
    public enum OfdmSubCarrierFormat
    {
        ///Specifies 16QAM Modulation
        [ScpiName("QAM16")]
        QAM16 = 0x00,
        ///Specifies 64QAM Modulation
        [ScpiName("QAM64")]
        QAM64 = 0x02,
        ///Specifies QPSK Modulation
        [ScpiName("QPSK")]
        QPSK = 0x04,
        ///Specifies BPSK Modulation
        [ScpiName("BPSK")]
        BPSK = 0x08,
    }

    /// <summary>
    /// Selects which sub-carriers are measured. All is 0, so an uninitialized value covers every
    /// sub-carrier. OneChan has the SCPI name "SINGle" and is 1, while Pilots is 2.
    /// </summary>
    public enum OfdmSubCarrierSet
    {
        /// <summary>
        /// Default choice: every sub-carrier.
        /// </summary>
        [ScpiName("ALL")]
        All = 0,
        /// <summary>
        /// A single sub-carrier only.
        /// </summary>
        [ScpiName("SINGle")]
        OneChan,
        /// <summary>
        /// The pilot sub-carriers only.
        /// </summary>
        [ScpiName("PILot")]
        Pilots,
    }

    /// <summary>
    /// Defines the various OFDM Synchronization types.
    /// </summary>
    public enum OfdmSyncType
    {
        /// <summary>
        /// Specifies ShortSymbol Sync.
        /// </summary>
        [ScpiName("SHORt")]
        Short = 0,
        /// <summary>
        /// Specifies Long Symbol Sync.
        /// </summary>
        [ScpiName("LONG")]
        ChanEst,
    }

    /// <summary>
    /// Specifies predefined active views.
    /// </summary>
    public enum ViewPresets
    {
        /// <summary>
        /// Set all graphs to off except Summary with the numeric results displayed.
        /// </summary>
        [ScpiName("BASic")]
        Basic = 0,
        /// <summary>
        /// Set all graphs to off except Detailed Diagnostics with all 7 subgraphs covering I and Q error, EVM, error magnitude, error phase, constellation, and spectral error turned on.
        /// </summary>
        [ScpiName("EVM")]
        EVM,
        /// <summary>
        /// Set all graphs to off except Spectrum and Summary with the spectrum plot being pass/fail versus the mask file.
        /// </summary>
        [ScpiName("POWer")]
        Power,
        /// <summary>
        /// Set all graphs to off except Detailed Diagnostics with all 7 subgraphs covering I and Q error, EVM, error magnitude, error phase, constellation, and spectral error turned on.  Time, frequency, and channel information tables are also turned on.
        /// </summary>
        [ScpiName("DIAGnostic")]
        Diagnostic,
    }

}
