using System;
namespace BriroDor.Measurements
{

	/// <summary>
	/// Public names for CDMA2000 measurements defined in instrument firmware.
	/// </summary>
	static public class Cdma2kNameStrings
	{
		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThreshold       = "Active Set Threshold";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ActiveSetThresholdAuto   = "Active Set Threshold Auto";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string EvmResultIqOffset        = "EVM Result I/Q Offset Limit";

		#region Subverted Parameters

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string PnOffset                 = "PN Offset";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string Alpha                    = "Alpha";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string ChipRate                 = "Chip Rate";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string MultiChannelEstimator    = "Multi Channel Estimator";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string SyncType                 = "Sync Type";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string RadioConfig                    = "Radio Config";

		/// <summary>
		/// Name used in firmware measurement SetNamedParameter() and GetNamedParameter() methods.
		/// </summary>
		public const string LongCodeMask             = "Long Code Mask";

		#endregion Subverted Parameters

		#region Results

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string RmsEvmAvg = "RMS EVM Avg"; 
	
		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string PeakEvmAvg = "Peak EVM Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string MagErrorAvg = "Mag Error Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string PhaseErrorAvg = "Phase Error Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string IqOffsetAvg = "I/Q Offset"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string FreqErrorAvg = "Frequency Error Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string RhoResultAvg = "Rho Result Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string PeakCdeAvg = "Peak Cde Result Avg"; 

		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string PeakCdeChNum = "Peak Cde Channel Number"; 
		
		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string NumOfActiveChannelsAvg = "Number of Active Channels Averaged"; 
		
		/// <summary>
		/// Name used in firmware measurement GetNamedParameter() methods.
		/// </summary>
		public const string TimeOffsetAvg = "Time Offset Result"; 

		#endregion Results
	}
}
