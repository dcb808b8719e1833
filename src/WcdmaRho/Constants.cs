namespace BriroDor.Measurements.WcdmaRho
{
    public class Constants
    {
        public const int MARKER_NUM = 12;     // scpi parameter
        /// <summary>
        /// Matches the 20 result indices the serializer can publish after skipping index 0.
        /// </summary>
        public const int MAX_NUMBER_OF_SCPI_RESULTS = 20;
        public const int PtsPerChip = 8;
        public const int ComboPoints = 6;
        /// <summary>
        /// Equals NumSlotsOfFrame, so an across-slot span covers at most one frame.
        /// </summary>
        public const int MaxTotalSlotsNum = 15;     // for across-slot
        public const int NumSlotsOfFrame = 15;
        /// <summary>
        /// One slot of 2560 chips times 15 slots gives 38400 chips per frame.
        /// </summary>
        public const int NumChipsOfSlot = 2560;
        public const int NumChipsOfPreamble = 4096;

        public const double MaxCaptureInterval = 1.0; 	// seconds

        // Traces Parameters
        public const int NUM_OF_MEAS_TRACES = 6;	// Constellation, EVM, MagErr, PhaseErr, and Corrected IQ meas traces + Buffered Trace

        // Internal ranging and auto attenuation constants
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 1e-3;      // seconds
        public const double AUTO_RANGE_DEFAULT_ACQ_TIME = 10e-3;     // seconds
        public const double RATIO_USEC_TO_SEC = 1e-6;                // usec ==> seconds
        /// <summary>
        /// Equal to 3.84e6, the chip count of one second at 2560 chips times 1500 slots.
        /// </summary>
        public const double INVALID_TIMEOFFSET_VALUE = 3.84e6;

        public const double PEAK_SEARCH_PERIOD_IN_SEC = 1e-3;        // Fixed
        public const int NUM_OF_X_DIVS = 10;                          // linear mode
        public const int NUM_OF_Y_DIVS = 10;

        /// <summary>
        /// Result indices run 2 to 15 without gaps; reusing or reordering a number changes which
        /// result a query returns.
        /// </summary>
        public const int RHO_VRES_EVM = 2;
        public const int RHO_VRES_MAG_ERR = 3;
        public const int RHO_VRES_PHASE_ERR = 4;
        public const int RHO_VRES_CORRECTED_IQ = 5;
        public const int RHO_VRES_PASS_FAIL = 6;
        public const int RHO_VRES_ACTIVE_CHANNEL = 7;
        public const int RHO_VRES_CDP_ALL_CHANNEL = 8;
        public const int RHO_VRES_SLOT_RMS_EVM = 9;
        public const int RHO_VRES_SLOT_PEAK_CDE = 10;
        public const int RHO_VRES_SLOT_FREQ_ERROR = 11;
        public const int RHO_VRES_SLOT_CPICH_PWR = 12;
        public const int RHO_VRES_SLOT_TOTAL_PWR = 13;
        public const int RHO_VRES_AVG_METRICS = 14;
        public const int RHO_VRES_PEAK_METRICS = 15;
        /// <summary>
        /// Downlink OVSF codes use a 512 base length, twice the 256 used for uplink.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;     // Constant for setting up OVSF codes for Downlink
        public const int BASE_CODE_LENGTH_UPLINK = 256;      // Constant for settting up OVSF codes for Uplink
        public const int BASE_OVSF_CODE_RANGE = 512;           // Constant used for setting up OVSF search code BIT_SYMBOLS_USER_CODES[] array.
    }
}
