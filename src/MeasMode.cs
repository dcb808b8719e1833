namespace BriroDor.Measurements
{
	/// <summary>
	/// Specifies a SA/PXA measurement mode. Each mode is implemented by a <see cref="CommonModeClass"/> object
	/// </summary>
	public enum MeasMode
	{
		/// <summary>
		/// The SAMS measurement mode
		/// </summary>
		SAMS,
		/// <summary>
		/// The BASIC measurement mode
		/// </summary>
		BASIC,
		/// <summary>
		/// The Wideband CDMA measurement mode
		/// </summary>
		WCDMA,
		/// <summary>
		/// The WiMAX OFDMA measurement mode
		/// </summary>
		WiMAXOFDMA,
		/// <summary>
		/// The GMSK measurement mode
		/// </summary>
		GMSK,
		/// <summary>
		/// The EDGE measurement mode
		/// </summary>
		EDGE,
		/// <summary>
		/// The CDMA 2000 measurement mode
		/// </summary>
		CDMA2K,
		/// <summary>
		/// The TD-SCDMA measurement mode
		/// </summary>
		TDSCDMA,
		/// <summary>
		/// The Digital Video measurement mode
		/// </summary>
		DigitalVideo,
		/// <summary>
		/// The DTMB measurement mode
		/// </summary>
		DTMB,
		/// <summary>
		/// The ISDB-T measurement mode
		/// </summary>
		ISDBT,
		/// <summary>
		/// The CMMB measurement mode
		/// </summary>
		CMMB,
		/// <summary>
		/// The CDMA 1xEV-DO measurement mode
		/// </summary>
		CDMA1XEVDO,
		/// <summary>
		/// The LTE FDD measurement mode
		/// </summary>
		FDDLTE,
		/// <summary>
		/// The LTE TDD measurement mode
		/// </summary>
		TDDLTE,
		/// <summary>
		/// The Bluetooth measurement mode
		/// </summary>
		BLUETOOTH,
		/// <summary>
		/// The Phase Noise measurement mode
		/// </summary>
		PhaseNoise,
		/// <summary>
		/// The DigitalCATV measurement mode
		/// </summary>
		DigitalCATV,
		/// <summary>
		/// The AnalogCATV measurement mode
		/// </summary>
		AnalogCATV,
		/// <summary>
		/// The WLAN measurement mode
		/// </summary>
		WLAN,
		/// <summary>
		/// The Demodulation for MSR signal
		/// </summary>
		MSR,
		/// <summary>
		/// The Demodulation for FDD LTE Adv
		/// </summary>
		FDDLTEADV,
		/// <summary>
		/// The Demodulation for TDD LTE Adv
		/// </summary>
		TDDLTEADV,
		/// <summary>
		/// The Analog Demodulation
		/// </summary>
		AnalogDemod,
        /// <summary>
        /// The ZIGBEE measurement mode
        /// </summary>
        ZigBee,
		/// <summary>
		/// The Vector Modulation Analysis mode
		/// </summary>
		Vma,
		/// <summary>
		/// The New Radio (5G)
		/// </summary>
		NR5G,
		// Modes and sub-modes the measurements compare against; each listed
		// alias names the same mode as the member it equals.
		ACP,
		DataMode,
		LTE,
		BASE,
		ESC,
		REPEAT,
		BasicBTS,
		SOAPPSADJAFFB1,
		SOAPPSADJAFFB10,
		Ccdf,
		Single,
		SingleCarrier,
		NativeOffset,
		Standard,
		Measurement,
		CW,
		Vxt,
		LTEAdvanced,
		Spectrum,
		SMS,
		UIMode,
		ACP_N9067A,
		Normal,
		EGPRS,
		GMSK_External,
		EDGE_External,
		NRTDD,
		NRFDD,
		LteAdvFixRefFDD,
		LteAdvFixRefTDD,
		PvTBluetooth,
		PvTGsm,
		ModAcc,
		ModAccMs,
		Unknown,
		BT_BASIC,
		BtClassicBurst,
		GSM = GMSK,
		// The GSM and EDGE modes under the names the power vs time code gives them.
		TDMA = GMSK,
		BtLePacket = GMSK,
		BtLeFrequency2 = EDGE,
		GsmEdge = GMSK,
		GsmEvo = EDGE,
		RFBurst = GMSK,
		RFBurstGenConn = EDGE,
		GsmSignal = GMSK,
		GsmSpectrogram = EDGE,
		GSMEDGE = GMSK,
		GSMEDGEHOPPING = EDGE,
		GsmGmsk = GMSK,
		ED = EDGE,
		GSM8 = EDGE,
		LTEFDD = FDDLTE,
		LTETDD = TDDLTE,
		LTEADVFDD = FDDLTEADV,
		LTEADVTDD = TDDLTEADV,
		CDMA1X = CDMA2K,
		WCDMA3GPP = WCDMA,
	}
}
