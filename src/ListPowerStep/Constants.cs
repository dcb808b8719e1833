
/*
 * Holds the fixed sizes and levels for the list power step measurement, such as result counts and
 * the sweep and step limits.
 */
namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// measurement specific constants
    /// </summary>
    public class Constants
    {
        // General
        public const string SCPI_ROOT = "LPSTep";

        // Memory footprint limits.
        public const int IQ_ACQ_POINTS_MEM_LIMIT = 4 * 1024 * 1024; // 4M points

        public const int NUM_OF_MEAS_TRACES = 3;
        /// <summary>
        /// LPSUtil builds one result category per sweep and one row per step up to these limits, so
        /// 50 × 100 = 5000 step rows.
        /// </summary>
        public const int MAX_NUM_OF_SWEEPS = 50;
        public const int MAX_NUM_OF_STEP = 100;

        public const int NUM_OF_SCALAR_RESULTS = 7;

        public const int MAX_SWEEP_POINTS = 20001;

        public const double IFGAIN_AUTORANGE_LEVEL = -40;
    }
}
