// Stand-in for the host platform's data model: FlexCapConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class FlexCapConstants
    {
        public static bool OPTIMIZED_MEMORY;
        public static int MAX_NUM_OF_ACQUISITIONS;
        public static int MAX_NUM_OF_ANALYSIS_STEPS;
        public const string DEFAULT_TDSCDMA_LBER_PATTERN = "DEFAULT_TDSCDMA_LBER_PATTERN";
        public const string DEFAULT_WCDMA_LBER_PATTERN = "DEFAULT_WCDMA_LBER_PATTERN";
        public const string FETCH_SPECIFIED_MEAS_RESULT_DEFAULT = "FETCH_SPECIFIED_MEAS_RESULT_DEFAULT";
        public const string FETCH_SPECIFIED_MEAS_RESULT_ALL = "FETCH_SPECIFIED_MEAS_RESULT_ALL";
        public const string DEFAULT_GSM_LBER_PATTERN_I = "DEFAULT_GSM_LBER_PATTERN_I";
        public const string DEFAULT_GSM_LBER_PATTERN_II = "DEFAULT_GSM_LBER_PATTERN_II";
        public const string DEFAULT_GSM_LBER_PATTERN_III = "DEFAULT_GSM_LBER_PATTERN_III";
        public const string DEFAULT_GSM_LBER_PATTERN_IV = "DEFAULT_GSM_LBER_PATTERN_IV";
        public const string DEFAULT_EDGE_LBER_PATTERN_I = "DEFAULT_EDGE_LBER_PATTERN_I";
        public const string DEFAULT_EDGE_LBER_PATTERN_II = "DEFAULT_EDGE_LBER_PATTERN_II";
        public const string DEFAULT_EDGE_LBER_PATTERN_III = "DEFAULT_EDGE_LBER_PATTERN_III";
        public const string DEFAULT_EDGE_LBER_PATTERN_IV = "DEFAULT_EDGE_LBER_PATTERN_IV";
        public const string BT_MODE_NAME = "BT_MODE_NAME";
        public const string FETCH_SPECIFIED_MEAS_RESULT_INTEGRITY = "FETCH_SPECIFIED_MEAS_RESULT_INTEGRITY";
    }
}
