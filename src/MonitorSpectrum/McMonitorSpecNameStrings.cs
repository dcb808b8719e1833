using System;

namespace BriroDor.Measurements.MonitorSpectrum
{
	/// <summary>
	/// McMonitorSpectrum remote method names for querying/setting child attributes
	/// </summary>
	public static class McMonitorSpecNameStrings
	{
		/// <summary>
		/// McMonitorSpectrum View Selection
		/// </summary>
		public const string ViewSelection = "McMonitorSpecViewSelection";
		/// <summary>
		/// McMonitorSpectrum View Number Selection
		/// </summary>
		public const string ViewNumSelection = "McMonitorSpecViewNumSelection";
        /// <summary>
        /// McMonitorSpectrum Carrier Attribute Selection
        /// </summary>
        public const string CarrierAttribute = "McMonitorSpecCarrierAttribute";
        /// <summary>
        /// McMonitorSpectrum Subblock Attribute Selection
        /// </summary>
        public const string SubBlockAttribute = "McMonitorSpecSubBlockAttribute";
	}
}
