using System.ComponentModel;

namespace BriroDor.Measurements.QpskEvm {
	#region NameStringInput
	/// <summary>
	/// This class defines user input string names for the QpskEvmScan measurement
	/// </summary>
	[DesignerCategory("")]
	public class NameStringInput {
		// First define the string constants to be used within the measurements module

		public const string MeasInterval = "MeasInterval";
		/// <summary>
		/// Each value is used as a parameter key, so renaming a string here changes the key that
		/// stored settings and lookups use.
		/// </summary>
		public const string SpectralInversion = "SpectralInversion";		// "SpectralInversion"
		public const string QpskEvmResultIqOffset = "QpskEvmResultIqOffset";
		public const string QpskEvmResultIqOffsetFp = "QpskEvmResultIqOffsetFp";
		public const string ChipRate = "ChipRate";
		public const string Alpha = "Alpha";	// "RRC Pulse Shaping Parameters: Alpha"
		public const string InfoBw = "InfoBw";
		public const string FilterType = "FilterType";		// "FilterType"
		public const string IfGainLowHigh = "IfGainLowHigh";		// "IF Gain Low/High"
		public const string FreqErrorLimit = "FreqErrorLimit";		//  "Pass/Fail Criteria:Frequency Error Avg Limit"
		public const string RmsEvmLimit = "RmsEvmLimit";		// "Pass/Fail Criteria:RMS EVM Avg Limit"
		public const string MeasFilterType = "MeasFilterType";
		public const string RefFilterType = "RefFilterType";
		/// <summary>
		/// Unlike most keys here, this one and TimeCorrections contain spaces, so the key string
		/// differs from the constant name; lookups must use the constant, not the identifier text.
		/// </summary>
		public const string PointsPerChip = "Points per Chip";	//  "Measurement Controls:Points per Chip"
		public const string TimeCorrections = "Time Corrections";	//  "Measurement Controls:Time Corrections"
		/// <summary>
		/// These two keys keep the upper-case style of their names, unlike the other entries.
		/// </summary>
		public const string CDMA1XEVDO_OI_START = "CDMA1XEVDO_OI_START";
		public const string CDMA1XEVDO_OI_LENGTH = "CDMA1XEVDO_OI_LENGTH";
	}
	#endregion
}
