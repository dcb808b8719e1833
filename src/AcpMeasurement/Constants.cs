/*
 * Shared limits and frequency steps for the ACP measurement. INTEGRATION_SPAN (1 MHz) is the step
 * used for span rounding, set-point counts and channel spacing.
 */
namespace BriroDor.Measurements.AcpMeasurement
{
	public class Constants
	{
		public const string SCPI_ROOT = "ACPower";
		public static readonly int TRACE_NUM = 2;
		public const int MaxAcqPoints = 4194304;
		public const int MAX_NUM_OF_FREQUENCY_STEPS = 1;
		public const double INVALID_RESULT_VALUE = double.NaN;
		public const int INVALID_RESULT_INT_VALUE = -1;
		public const int NUM_MARKERS = 12;
		public const int NUM_SCPI_RESULTS = 3;
	    /// <summary>
	    /// Fixed length of the band-power list that AcpSweepResultsManager publishes.
	    /// </summary>
	    public const int MAX_CHANNEL_NUM = 79;
		public const double SPAN_SPACE = 1000000;
		public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

		public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0;

		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;
		public const double RFENVELOPE_RBW = 1000000;
	    public const double HALF_INTEGRATION_BW = 50e3;
        public const double INTEGRATION_BW = 100e3;
        public const double INTEGRATION_SPAN = 1e6;
        public const double Max_Span = 79e6;
        public const double START_FREQ_OFFSET = 550e3;
        public const double RESUDAL_START_FREQ_OFFSET = 450e3;

        /// <summary>
        /// Used by SweepPointsDepInfo to turn sweep time into an automatic point count.
        /// </summary>
        public const double SWEEP_SAMPLE_INTERVAL = 3.5e-6;
    }
}
