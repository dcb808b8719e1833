namespace BriroDor.Measurements
{
    /// <summary>
    /// OFDMA burst allocation type
    /// </summary>
    public enum VsaOFDMABurstAllocType
    {
        Rect = 0,
        Wrap
    }

    /// <summary>
    /// OFDMA data tone modulation format
    /// </summary>
    public enum VsaOFDMADataToneModFmt
    {
        /// <summary>
        /// Values are explicit and not consecutive, so casting 1 or 3 gives an unnamed value.
        /// Unknown is 99, outside the others.
        /// </summary>
        QAM16 = 0,
        QAM64 = 2,
        QPSK = 4,
        BPSK = 8,
        Unknown = 99
    }

    /// <summary>
    /// OFDMA data tone modulation format with code rate
    /// </summary>
    public enum VsaOFDMADataToneModFmtWithCR
    {
        /// <summary>
        /// The tens digit groups the modulation (0 QPSK, 1 QAM16, 2 QAM64, 3 BPSK), and a units
        /// digit of 9 marks an unknown rate. For example, QAM64_3_4 is 22, and 22 / 10 gives group
        /// 2.
        /// </summary>
        QPSK_1_2 = 0,
        QPSK_3_4 = 1,
        QPSK_Unknown = 9,
        QAM16_1_2 = 10,
        QAM16_3_4 = 11,
        QAM16_Unknown = 19,
        QAM64_1_2 = 20,
        QAM64_2_3 = 21,
        QAM64_3_4 = 22,
        QAM64_Unknown = 29,
        BPSK_Unknown = 39,
        Unknown = 99
    }

    /// <summary>
    /// OFDMA definition source
    /// </summary>
    public enum VsaOFDMADefinition
    {
        MapFile = 0,
        Manual,
        Auto
    }

    /// <summary>
    /// OFDMA downlink burst type
    /// </summary>
    public enum VsaOFDMADownlinkBurstType
    {
        Normal = 0,
        FCH,
        DLMAP
    }

    /// <summary>
    /// OFDMA downlink zone STC matrix
    /// </summary>
    public enum VsaOFDMADownlinkZoneStcMatrix
    {
        MatrixA = 0,
        MatrixB,
        MatrixC
    }

    /// <summary>
    /// OFDMA downlink zone STC type
    /// </summary>
    public enum VsaOFDMADownlinkZoneStcType
    {
        None = 0,
        Stc2,
        Stc3,
        Stc4,
        FHDC2
    }

    /// <summary>
    /// OFDMA downlink zone type
    /// </summary>
    public enum VsaOFDMADownlinkZoneType
    {
        PUSC = 0,
        AMC,
        FUSC,
        OFUSC
    }

    /// <summary>
    /// OFDMA equalizer training
    /// </summary>
    public enum VsaOFDMAEqTraining
    {
        ChanEst = 0,
        ChanEstData,
        ChanEstPilots
    }

    /// <summary>
    /// OFDMA FFT size
    /// </summary>
    public enum VsaOFDMAFftSize
    {
        /// <summary>
        /// Each value is the base-2 logarithm of the size: 1 &lt;&lt; 10 is 1024, and 1 &lt;&lt;
        /// (int)Fft2048 gives 2048.
        /// </summary>
        Fft128 = 7,
        Fft512 = 9,
        Fft1024 = 10,
        Fft2048 = 11
    }

    /// <summary>
    /// OFDMA pre-demodulation region
    /// </summary>
    public enum VsaOFDMAPreDemodRegion
    {
        Frame = 0,
        Zone,
        MeasInterval
    }

    /// <summary>
    /// OFDMA profile
    /// </summary>
    public enum VsaOFDMAProfile
    {
        /// <summary>
        /// Default and 802_16_10MHz share 0, so they compare equal and cannot both be switch cases.
        /// ToString for 0 may give either name.
        /// </summary>
        vsaOFDMAProfDefault = 0,
        vsaOFDMAProfWiBro = 1,
        vsaOFDMAProf802_16_5MHz = 2,
        vsaOFDMAProf802_16_10MHz = 0
    }

    /// <summary>
    /// OFDMA standard
    /// </summary>
    public enum VsaOFDMAStandards
    {
        /// <summary>
        /// Two pairs share 0 and 1, with the same switch and ToString limits as VsaOFDMAProfile.
        /// </summary>
        vsaOFDMA_P80216_Apr05 = 0,
        vsaOFDMA_P80216_Jun05 = 1,
        vsaOFDMAStandardP80216_Cor1D2 = 0,
        vsaOFDMAStandard80216e = 1
    }

    /// <summary>
    /// OFDMA subcarrier selection
    /// </summary>
    public enum VsaOFDMASubCarrierSelect
    {
        All = 0,
        Subset
    }

    /// <summary>
    /// OFDMA subframe type
    /// </summary>
    public enum VsaOFDMASubFrameType
    {
        Down = 0,
        Up
    }

    /// <summary>
    /// OFDMA uplink burst pilot pattern
    /// </summary>
    public enum VsaOFDMAUplinkBurstPilotPattern
    {
        PatternA = 0,
        PatternB
    }

    /// <summary>
    /// OFDMA uplink burst STC mode
    /// </summary>
    public enum VsaOFDMAUplinkBurstStcMode
    {
        None = 0,
        SM,
        STTD
    }

    /// <summary>
    /// OFDMA uplink burst type
    /// </summary>
    public enum VsaOFDMAUplinkBurstType
    {
        Normal = 0,
        CDMA,
        PAPR,
        FFB
    }

    /// <summary>
    /// OFDMA uplink zone type
    /// </summary>
    public enum VsaOFDMAUplinkZoneType
    {
        PUSC = 0,
        OPUSC,
        AMC
    }

    /// <summary>
    /// OFDMA wrap type
    /// </summary>
    public enum VsaOFDMAWrapType
    {
        Subch = 0,
        Sym
    }

    /// <summary>
    /// OFDMA zone AMC type
    /// </summary>
    public enum VsaOFDMAZoneAMCType
    {
        Type2_3 = 0,
        Type1_6,
        Type4_2,
        Type3_2
    }
}
