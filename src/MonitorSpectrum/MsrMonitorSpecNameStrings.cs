using System;

namespace BriroDor.Measurements.MonitorSpectrum
{
	/// <summary>
	/// MsrMonitorSpectrum remote method names for querying/setting child attributes
	/// </summary>
	public static class MsrMonitorSpecNameStrings
	{
		/// <summary>
		/// MsrMonitorSpectrum View Selection
		/// </summary>
		public const string ViewSelection = "MsrMonitorSpecViewSelection";
		/// <summary>
		/// MsrMonitorSpectrum View Number Selection
		/// </summary>
		public const string ViewNumSelection = "MsrMonitorSpecViewNumSelection";
        /// <summary>
        /// MsrMonitorSpectrum Carrier Attribute Selection
        /// </summary>
        public const string CarrierAttribute = "MsrMonitorSpecCarrierAttribute";
        /// <summary>
        /// MsrMonitorSpectrum Subblock Attribute Selection
        /// </summary>
        public const string SubBlockAttribute = "MsrMonitorSpecSubBlockAttribute";
	}
}
