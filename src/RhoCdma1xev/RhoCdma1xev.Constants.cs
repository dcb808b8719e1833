/*
 * Fixed numeric limits for the 1xEV rho measurement: slot counts, acquisition time and point
 * counts, sampling rate, and chip and slot sizes.
 */
namespace BriroDor.Measurements.RhoCdma1xev
{
	public class Constants
	{
		public const int NUM_OF_MERGIN_SLOTS = 4;
		public const int NUM_OF_MAX_SLOTS = 32;
		public const int MERGIN_POINTS = 100;
		public const double MAX_ACQUISITION_TIME = 0.060000000000000005; /* 60 ms */
        public const double DEFAULT_SAMPLING_RATE = 7.5e6;  // SA sampling rate is based on this
		/// <summary>
		/// Numerically equals MAX_ACQUISITION_TIME times DEFAULT_SAMPLING_RATE (450000) plus
		/// MERGIN_POINTS (100).
		/// </summary>
		public const int MAX_ACQUISITION_POINTS = 450100;
		public const int INVALID_ACQUISITION_POINTS = 12500;  // minimum length for DigitalPeak Measurement
		public const int PtsPerChip = 4;
		public const int ComboPoints = 6;
		/// <summary>
		/// About 1.667 ms per slot.
		/// </summary>
		public const double SLOT_INTERVAL_IN_SEC = 1.0 / 600.0;
		public const int MAX_CAPTURE_INTERVAL = 16;
		public const int NUM_CHIP_IN_SLOT = 2048;
	}
}
