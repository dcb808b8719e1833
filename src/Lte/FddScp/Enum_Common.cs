namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// Values start at 1 so that 0 is never a valid bandwidth; the resource block and FFT counts
    /// are in the member comments.
    /// </summary>
    public enum TransmissionBandwidth
    {
        /// <summary>
        /// F1.4MH (PRBs=6, FFT = 128)
        /// </summary>
        F1_4MHz = 1,
        /// <summary>
        /// F3MHz (PRBs=15, FFT =256)
        /// </summary>
        F3MHz_15RB,
        /// <summary>
        /// F5MHz (PRBs=25, FFT= 512)
        /// </summary>
        F5MHz_25RB,
        /// <summary>
        /// F10MHz (PRBs=50, FFT = 1024)
        /// </summary>
        F10MHz_50RB,
        /// <summary>
        /// F15MHz (PRBs=75, FFT = 1536)
        /// </summary>
        F15MHz_75RB,
        /// <summary>
        /// F20MHz (PRBs=100, FFT=2048)
        /// </summary>
        F20MHz_100RB
    }

    public enum CyclicPrefix
    {
        /// <summary>
        /// Numbered 2 and 3, not 0 and 1; code that casts to or from an integer must use these
        /// values.
        /// </summary>
        Normal = 2,
        Extended = 3
    }

    /// <summary>
    /// Counts antennas 1, 2, 4 and 8, but the underlying values run 1 to 4, so the value is not the
    /// antenna count.
    /// </summary>
    public enum NumberOfAntenna
    {
        /// <summary>
        /// AT1
        /// </summary>
        AT1 = 1,
        /// <summary>
        /// AT2
        /// </summary>
        AT2,
        /// <summary>
        /// AT4
        /// </summary>
        AT4,
        /// <summary>
        /// AT8
        /// </summary>
        AT8
    }

	/// <summary>
	/// Here the underlying value equals the port count, unlike NumberOfAntenna.
	/// </summary>
	public enum NumberOfCSIRSAntennaPort
	{
		/// <summary>
		/// 1AP
		/// </summary>
		OnePort = 1,
		/// <summary>
		/// 2AP
		/// </summary>
		TwoPorts = 2,
		/// <summary>
		/// 4AP
		/// </summary>
		FourPorts = 4,
		/// <summary>
		/// 8AP
		/// </summary>
		EightPorts = 8
	}

    /// <summary>
    /// Together with the cell ID group this gives the physical cell identity, so only three sectors
    /// are allowed.
    /// </summary>
    public enum CellIdSector
    {
        /// <summary>
        /// Transmitter cell ID
        /// </summary>
        CellID_Sector0 = 0,
        CellID_Sector1 = 1,
        CellID_Sector2 = 2
    }

    /// <summary>
    /// Eighteen presets ordered by bandwidth, then by QPSK, 16QAM and 64QAM; value 3 times the
    /// bandwidth index plus the modulation index, for example 5 MHz 64QAM is 3 times 2 plus 2,
    /// giving 8.
    /// </summary>
    public enum ChConfigSet
    {
        /// <summary>
        /// Full QPSK1.4
        /// </summary>
        FullQPSK1p4M = 0,
        /// <summary>
        /// Full16QAM1.4/
        /// </summary>
        Full16QAM1p4M,
        /// <summary>
        /// Full64QAM1.4
        /// </summary>
        Full64QAM1p4M,
        /// <summary>
        /// Full QPSK3
        /// </summary>
        FullQPSK3M,
        /// <summary>
        /// Full16QAM3
        /// </summary>
        Full16QAM3M,
        /// <summary>
        /// Full64QAM3
        /// </summary>
        Full64QAM3M,
        /// <summary>
        /// Full QPSK5
        /// </summary>
        FullQPSK5M,
        /// <summary>
        /// Full16QAM5
        /// </summary>
        Full16QAM5M,
        /// <summary>
        /// Full64QAM5
        /// </summary>
        Full64QAM5M,
        /// <summary>
        /// Full QPSK10
        /// </summary>
        FullQPSK10M,
        /// <summary>
        /// Full16QAM10
        /// </summary>
        Full16QAM10M,
        /// <summary>
        /// Full64QAM10
        /// </summary>
        Full64QAM10M,
        /// <summary>
        /// Full QPSK15
        /// </summary>
        FullQPSK15M,
        /// <summary>
        /// Full16QAM15
        /// </summary>
        Full16QAM15M,
        /// <summary>
        /// Full64QAM15
        /// </summary>
        Full64QAM15M,
        /// <summary>
        /// Full QPSK20
        /// </summary>
        FullQPSK20M,
        /// <summary>
        /// Full16QAM20
        /// </summary>
        Full16QAM20M,
        /// <summary>
        /// Full64QAM20
        /// </summary>
        Full64QAM20M
    }

    #region Enumerations

    /// <summary>
    /// The last three members cover two transport blocks and the not-available case; keep new
    /// members in order because values are positional.
    /// </summary>
    public enum ModulationType
    {
        /// <summary>
		/// Modulation is BPSK
		/// </summary>
		BPSK = 0,
        /// <summary>
        /// Modulation is QPSK
        /// </summary>
        QPSK,
        /// <summary>
        /// Modulation is 16QAM
        /// </summary>
        QAM16,
        /// <summary>
        /// Modulation is 64QAM
        /// </summary>
        QAM64,
        /// <summary>
        /// (TB1) is BPSK and (TB2) is QPSK
        /// </summary>
        QPSK_BPSK,
        /// <summary>
        /// (TB1) and (TB2) are QPSK
        /// </summary>
        QPSK_QPSK,
        /// <summary>
        /// Not Available
        /// </summary>
        NA,
    }

    /// <summary>
    /// Zero selects one frame; any other value is the longer generation length.
    /// </summary>
    public enum WaveformGenerationLength
    {
        OneFrame = 0,
        FiveHElevenSubFrame
    }

    #endregion
}
