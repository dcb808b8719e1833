/*
 * Collects numeric constants shared by the 5G NR measurements: invalid-result sentinels,
 * array-size limits, subcarrier spacings in hertz, and frame-timing values.
 */
namespace BriroDor.Measurements.NR5GCommon
{
    public static class NR5GConstants
    {
        public const string EvmScipiRoot = "EVM";
        /// <summary>
        /// Both sentinels are -999, one integer and one floating-point, so a real result of exactly
        /// -999 cannot be told apart from an invalid one.
        /// </summary>
        public const int INVALID_RESULT_INTVALUE = -999;
        public const double INVALID_RESULT_VALUE = -999.0;
        public const int MAX_NUM_SUB_BLOCK = 2;
        public const int RADIO_FORMAT = 1;
        public const int NUM_RADIO_FORMAT = 2;  // 0: FDD, 1: TDD
        public const int MAX_NUM_COMPONENT_CARRIER = 16; 
        public const int MAX_NUM_TRACE_DEMOD_COUNT = 2;
        public const int NUM_OF_SUBOP_CODE_ACP = 2;  // Normal and Absolute
        public const int NUM_OF_SUBOP_CODE_SEM = 2;  
        public const int NUM_OF_SUBOP_CODE_CHP = 1;
        public const double PVT_TRACE_SHIFT_TIME = -0.0001;
        public const double MIN_SYNC_CORR = 60.0;  // Lower threshold of sync_corr for successful data acquisition [dB]
        public const double SubcarrierSpacing = 15000;
        public const double SubcarrierSpacingNBIoT3k75 = 3750;
        public const double PrachSubcarrierSpacing = 1250;
        public const double PrachFormat4SubcarrierSpacing = 7500;
        /// <summary>
        /// Durations are in seconds. SlotDuration of 0.5e-3 is 0.5 ms, so one FrameDuration of
        /// 10e-3 spans 20 slots, 10 subframes or 2 half-frames.
        /// </summary>
        public const double SlotDuration = 0.5e-3;
        public const double SubframeDuration = 1.0e-3;
        public const double SubframeDuration2ms = 2e-3;
        public const double HalfFrameDuration = 5e-3;
        public const double FrameDuration = 10e-3;
        public const double CAPTURETIME_MARGIN = 50e-6;
        public const double CAPTURETIME_MARGIN__PRACH = 180e-6;
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
    }
}
