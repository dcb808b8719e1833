namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// CDM2kCommonIntf interface constants.
    /// These constants need to match between the instrument and PC BCPs.
    /// </summary>
    public class C2kConstants
    {
        // for the configuration of each acquisition before DSP processing
        public const int PtsPerChip = 8;

        /// <summary>
        /// One slot is 1536 chips; at CHIP_INTERVAL of about 813.8 ns per chip that is 1.25 ms.
        /// </summary>
        public const int NumChipsOfSlot = 1536;

        public const int MAX_SPREADING_CODE_LEVEL_BS = 7;

        public const int MAX_SPREADING_CODE_LEVEL_MS = 5;

        public const int MIN_SPREADING_CODE_LEVEL_BS = 2;

        public const int MIN_SPREADING_CODE_LEVEL_MS = 1;

        /// <summary>
        /// Peak code domain error levels match the maximum spreading code levels for each link
        /// direction (7 and 5).
        /// </summary>
        public const int PEAK_CDE_CODE_LEVEL_DOWNLINK = 7;

        public const int PEAK_CDE_CODE_LEVEL_UPLINK = 5;

        public const int MAX_POINTS = 100000;

        public const int MAX_CHIPS = 1536;

        public const int NUM_OF_MEAS_TRACES = 8;

        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 1e-3;

        public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;

        /// <summary>
        /// Example: 1536 chips times 813.80206 ns gives 1.25 ms, the slot length used for the
        /// acquisition time.
        /// </summary>
        public const float CHIP_INTERVAL = 813.80206f;  //in ns
    }
}
