/*
 * Holds shared LTE-Advanced constants and a serializer contract for recalling component-carrier
 * setup files and applying configuration.
 */
using System.Windows;


namespace BriroDor.Measurements.LteAdvCommon
{
    public interface ILteAdvParameterSetSerializer
    {
        /// <summary>
        /// fileName defaults to null and isCevm to true, so callers may pass only the active
        /// carrier count and the recall index.
        /// </summary>
        bool RecallComponentCarriersSetupFile(int numActiveCC, int recallIndex, string fileName = null, bool isCevm = true);
        void SetConfiguration();
    }

    public static class LteAdvCommonNameStringDepInfo
    {
        public const string LinkTypeDepInfo = "LinkTypeDepInfo";
    }

    public static class LteAdvConstants
    {
        public const string EvmScipiRoot = "EVM";
        /// <summary>
        /// -999 marks a result as invalid. The int and double forms let both kinds of result fields
        /// compare against the same sentinel.
        /// </summary>
        public const int INVALID_RESULT_INTVALUE = -999;
        public const double INVALID_RESULT_VALUE = -999;
        public const int MAX_NUM_SUB_BLOCK = 2;
        public const int RADIO_FORMAT = 1;
        public const int NUM_RADIO_FORMAT = 2;
        public const int MAX_NUM_COMPONENT_CARRIER = 5;
        public const int MAX_NUM_TRACE_DEMOD_COUNT = 2;
        public const int NUM_OF_SUBOP_CODE_ACP = 2;
        public const int NUM_OF_SUBOP_CODE_SEM = 2;
        public const int NUM_OF_SUBOP_CODE_CHP = 1;
        public const double PVT_TRACE_SHIFT_TIME = -0.0001;
        public const double MIN_SYNC_CORR = 60.0;
        /// <summary>
        /// Spacings are in Hz and durations in seconds. A 500 µs slot gives two slots per 1 ms
        /// subframe, ten subframes fill a 10 ms frame, and 15 kHz is 12 times the 1.25 kHz PRACH
        /// spacing.
        /// </summary>
        public const double SubcarrierSpacing = 15e3;
        public const double SubcarrierSpacingNBIoT3k75 = 3.75e3;
        public const double PrachSubcarrierSpacing = 1.25e3;
        public const double PrachFormat4SubcarrierSpacing = 7.5e3;
        public const double SlotDuration = 500e-6;
        public const double SubframeDuration = 1e-3;
        public const double SubframeDuration2ms = 2e-3;
        public const double HalfFrameDuration = 5e-3;
        public const double FrameDuration = 10e-3;
        /// <summary>
        /// Capture margins are 50 µs in general and 180 µs for FDD PRACH. The PvT shift above is
        /// -100 µs.
        /// </summary>
        public const double CAPTURETIME_MARGIN = 50e-6;
        public const double CAPTURETIME_MARGIN_FDD_PRACH = 180e-06;
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
    }
}
