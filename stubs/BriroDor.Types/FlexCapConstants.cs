// Stand-in for the host platform's data model: FlexCapConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class FlexCapConstants
    {
        public static bool OPTIMIZED_MEMORY;
        // The list sequencer's limits: 135 acquisitions, 405 analysis steps in all (as its settings are sized).
        public static int MAX_NUM_OF_ACQUISITIONS = 135;
        public static int MAX_NUM_OF_ANALYSIS_STEPS = 405;
        public static readonly bool[] DEFAULT_TDSCDMA_LBER_PATTERN = new bool[244];
        public static readonly bool[] DEFAULT_WCDMA_LBER_PATTERN = new bool[244];
        public const string FETCH_SPECIFIED_MEAS_RESULT_DEFAULT = "FETCH_SPECIFIED_MEAS_RESULT_DEFAULT";
        public const string FETCH_SPECIFIED_MEAS_RESULT_ALL = "FETCH_SPECIFIED_MEAS_RESULT_ALL";
        public static readonly bool[] DEFAULT_GSM_LBER_PATTERN_I = new bool[114];
        public static readonly bool[] DEFAULT_GSM_LBER_PATTERN_II = new bool[114];
        public static readonly bool[] DEFAULT_GSM_LBER_PATTERN_III = new bool[114];
        public static readonly bool[] DEFAULT_GSM_LBER_PATTERN_IV = new bool[114];
        public static readonly bool[] DEFAULT_EDGE_LBER_PATTERN_I = new bool[306];
        public static readonly bool[] DEFAULT_EDGE_LBER_PATTERN_II = new bool[306];
        public static readonly bool[] DEFAULT_EDGE_LBER_PATTERN_III = new bool[306];
        public static readonly bool[] DEFAULT_EDGE_LBER_PATTERN_IV = new bool[306];
        // The Bluetooth mode's name, under which the flexible capture registers its Bluetooth results.
        public const string BT_MODE_NAME = "BLUETOOTH Mode";
        public const string FETCH_SPECIFIED_MEAS_RESULT_INTEGRITY = "FETCH_SPECIFIED_MEAS_RESULT_INTEGRITY";
    }
}
