using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Public names for CDMA2000 1xEV-DO measurements defined in firmware.
	/// </summary>
	static public class EvdoNameStrings
	{
		// *************************************************************************
		// RHO
		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThreshold       = "RhoCdma1xev_Meas_Active Set Ch";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThresholdAuto   = "RhoCdma1xev_Meas_Active Set Ch State";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string EvmResultIqOffset        = "RhoCdma1xev_Meas_EVM Result I/Q Offset";
	
		#region Subverted Parameters

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string PnOffset                 = "RhoCdma1xev_Meas_PN Offset";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string Alpha                    = "RhoCdma1xev_Meas_Filter Alpha";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ChipRate                 = "RhoCdma1xev_Meas_Chip Rate";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MultiChannelEstimator    = "RhoCdma1xev_Meas_Multi Channel Estimator";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string DataModScheme            = "RhoCdma1xev_Meas_Data Mod Scheme";
		
		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MeasOffset               = "RhoCdma1xev_Meas_Meas Offset";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveDataChan           = "RhoCdma1xev_Meas_Active Data Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string RhoOverallState          = "RhoCdma1xev_Meas_Rho Overall State";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string CaptureInterval          = "RhoCdma1xev_Meas_Capture Interval";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string IdlSlotTh                = "RhoCdma1xev_Meas_Idl Slot Th";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MacPosition              = "RhoCdma1xev_Meas_MacPosition";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string TimingEstimation              = "RhoCdma1xev_Meas_Timing Estination"; // note the typo(firmware defined)

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MeasType              = "RhoCdma1xev_Meas_Meas Type";

        /// <summary>
        /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
        /// </summary>
        public const string PreambleLength        = "RhoCdma1xev_Meas_Preamble Length";

        /// <summary>
        /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
        /// </summary>
        public const string PreambleLengthState   = "RhoCdma1xev_Meas_Preamble Length State";

        /// <summary>
        /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
        /// </summary>
        public const string ResultPreamble        = "RhoCdma1xev_Meas_Result Preamble";

        /// <summary>
        /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
        /// </summary>
        public const string MeasSlotType          = "RhoCdma1xev_Meas_Meas Slot Type";

	    /// <summary>
	    /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
	    /// </summary>
	    public const string SyncStartSlot = "RhoCdma1xev_Meas_Sync Start Slot";

	    /// <summary>
	    /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
	    /// </summary>
	    public const string SyncStartSlotState = "RhoCdma1xev_Meas_Sync Start Slot State";

        /// <summary>
        /// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
        /// </summary>
        public const string PhysicalLayerSubType = "RhoCdma1xev_Meas_Physical Layer SubType";

		#endregion Subverted Parameters

		// *************************************************************************
		// RLRho
		#region Subverted Parameters

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string AvgSlots             = "RLRhoCdma1xev_Meas_Avg Slots";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MeasOffsetRl         = "RLRhoCdma1xev_Meas_Meas Offset";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string SyncType             = "RLRhoCdma1xev_Meas_Sync Type";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ILongCodeMask        = "RLRhoCdma1xev_Meas_I Long Code Mask";
		
		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string QLongCodeMask        = "RLRhoCdma1xev_Meas_Q Long Code Mask";
		
		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveCodeChan       = "RLRhoCdma1xev_Meas_Active Code Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string PilotRRIChan         = "RLRhoCdma1xev_Meas_Pilot/RRI Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string DRCChan              = "RLRhoCdma1xev_Meas_DRC Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ACKChan              = "RLRhoCdma1xev_Meas_ACK Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string DataChan             = "RLRhoCdma1xev_Meas_Data Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string RRIChan              = "RLRhoCdma1xev_Meas_RRI Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ACKDSCChan           = "RLRhoCdma1xev_Meas_ACK/DSC Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string AuxPilotChan         = "RLRhoCdma1xev_Meas_Aux-Pilot Chan";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string DataChanST23         = "RLRhoCdma1xev_Meas_Data Chan ST2_3";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string SyncStartSlotRl         = "RLRhoCdma1xev_Meas_Sync Start Slt";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string SyncStartSlotStateRl         = "RLRhoCdma1xev_Meas_Sync Start Slt State";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string EVMResultIqOffsetRl         = "RLRhoCdma1xev_Meas_EVM Result I/Q Offset";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThresholdRl         = "RLRhoCdma1xev_Meas_Active Set Th";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThresholdAutoRl           = "RLRhoCdma1xev_Meas_Active Set Th State";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ChipRateRl         = "RLRhoCdma1xev_Meas_Chip Rate";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string AlphaRl        = "RLRhoCdma1xev_Meas_Filter Alpha";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string IFGainRl                = "RLRhoCdma1xev_Meas_IFGain";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string IFGainAutoRl         = "RLRhoCdma1xev_Meas_IFGainAuto";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MultiChannelEstimatorRl    = "RLRhoCdma1xev_Meas_Multi Channel Estimator";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string TimingEstimationRl    = "RLRhoCdma1xev_Meas_Timing Estimation";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
        public const string FreqErrorTolRange = "RLRhoCdma1xev_Meas_Freq Error Tol Range";
		#endregion Subverted Parameters
	}
}
