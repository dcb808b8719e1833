namespace BriroDor.Measurements.CombinedGsm
{
    public class Constants
    {
        public const string SCPI_ROOT = "CGSM";

        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;

        /* Relative trigger settings reset if reference level is changed by > RELATIVE_TRIGGER_RESET_THRESHOLD dB */
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

        /* return values when demod result is invalid and recorrected value is not available */
        public const int INVALID_RESULT_INTVALUE = -999;
        /// <summary>
        /// Results below INVALID_RESULT_VALUE_THRESHOLD (-990) are treated as invalid, which leaves
        /// a margin under the -999 sentinel.
        /// </summary>
        public const double INVALID_RESULT_VALUE = -999.0;
        public const double INVALID_FREQ_VALUE = -9.99E9;
        public const double INVALID_RESULT_VALUE_THRESHOLD = -990.0;
        /// <summary>
        /// Pass, fail and not tested are coded as 0, 1 and -1, matching PASS_STR, FAIL_STR and
        /// NOTTESTED_STR.
        /// </summary>
        public const double TEST_RESULT_PASS = 0.0;
        public const double TEST_RESULT_FAIL = 1.0;
        public const double TEST_RESULT_NOTTESTED = -1.0;

        // Maximum number of frequencies that can be captured
        public const int MAX_NUM_OF_FREQUENCY = 8;

        // Max Number of GSM850/900 or DCS1800/PCS1900 Groups
        public const int MAX_NUM_OF_GROUPS = 2;

        // Maximum Number of Bursts in one capture
        public const int MAX_NUM_OF_BURSTS = 16;

        // Max number of ORFS measurement offset
        public const int MAX_ORFS_OFFSETS = 15;

        /// <summary>
        /// One GSM slot, 15/26 ms (about 576.92 us). SLOTTIME_SHORT is the same value truncated, so
        /// dividing by it never rounds a whole number of slots down by one.
        /// </summary>
        public const double SLOTTIME = 0.000576923076923077;
        public const double SLOTTIME_SHORT = 0.000576923;

        // Maximum Length of Single Capture
        public const double MAX_SINGLE_CAPTURE = 0.1;

        // Max Abs(Freq Error)
        public const double MAX_FREQ_OFFSET = 6.0e6;

        // Minimum good margin for a measurement capture in sec.
        public const double MIN_MEAS_MARGIN = 0.0002;

        // Number of measurement traces on screen
        public const int NUM_OF_MEAS_TRACES = 26;
        /// <summary>
        /// Result indices 1 to 9 come first; RF envelope traces start at 10 and magnitude-squared
        /// traces at 18, so there are 8 of each, one per frequency (MAX_NUM_OF_FREQUENCY).
        /// </summary>
        public const int INDEX_RESULT_METRICS = 1;
        public const int INDEX_RESULT_METRICS_HEADER = 2;
        public const int INDEX_RESULT_PASSFAIL = 3;
        public const int INDEX_RESULT_DEMOD = 4;
        public const int INDEX_RESULT_DEMOD_ATTRIBUTE = 5;
        public const int INDEX_RESULT_ORFS_MOD = 6;
        public const int INDEX_RESULT_ORFS_MOD_ATTRIBUTE = 7;
        public const int INDEX_RESULT_ORFS_TRANS = 8;
        public const int INDEX_RESULT_ORFS_TRANS_ATTRIBUTE = 9;
        public const int TRACE_RFENVELOPE_OFFSET = 10;
        public const int TRACE_MAGSQR_OFFSET = 18;

        /// <summary>
        /// These counts are the number of results per test category: PFER, EDGE, ORFS and PvT.
        /// </summary>
        public const int NUM_OF_PFER_RESULTS = 13;
        public const int NUM_OF_EDGE_RESULTS = 21;
        public const int NUM_OF_ORFS_RESULTS = 6;
        public const int NUM_OF_PVT_RESULTS = 6;

        // The maximum length of result metrics with max number of power result bearers
        public const int MAX_LEN_RESULT_METRICS = 3683;
        /// <summary>
        /// Upper lengths of the result buffers for each index above; a buffer is sized from these
        /// values.
        /// </summary>
        public const int MAX_LEN_RESULT_METRICS_HEADER = 90;
        public const int MAX_LEN_RESULT_DEMOD = 2688;
        public const int MAX_LEN_RESULT_DEMOD_ATTRIBUTE = 385;
        public const int MAX_LEN_RESULT_ORFS = 21760;
        public const int MAX_LEN_RESULT_ORFS_ATTRIBUTE = 385;

        public const int MAX_NUM_OF_REGIONS = 25;

        public const string SCPI_ROOT_ZEROSPAN = "ZSPan";
        public const string SCPI_ROOT_HARMONICS = "HARMonics";

        public const int MARKER_NUM = 12;
        public const int MAX_HARMONICS_NUM =  10;

        /// <summary>
        /// Result category names for the four tests in the combined measurement.
        /// </summary>
        public const string MCAT_PFER = "Phase and Frequency Errors";
        public const string MCAT_EDGE = "Edge EVM";
        public const string MCAT_ORFS = "Output RF Spectrum";
        public const string MCAT_PVT = "Power vs. Time";

        /// <summary>
        /// Display strings that match the TEST_RESULT_* codes.
        /// </summary>
        public const string PASS_STR = "Pass";
        public const string FAIL_STR = "Fail";
        public const string NOTTESTED_STR = "Not Tested";
    }
}
