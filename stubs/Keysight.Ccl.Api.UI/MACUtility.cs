// Stand-in for the host platform's command (SCPI) and UI layer: MACUtility (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // The not-applicable markers of the measurement engine's results and the indices of its channel and stream results.
    public static class MACUtility
    {
        public const double NOT_APPLICABLE = -999999999.0;
        public const int INT_NA = int.MinValue;
        public const int CHANNEL_RESULT_AVGPWR = 0;
        public const int CHANNEL_RESULT_CROSSPWR = 1;
        public const int CHANNEL_RESULT_DATAEVM = 2;
        public const int CHANNEL_RESULT_DCGAINIMBALANCE = 3;
        public const int CHANNEL_RESULT_DCOFFSET = 4;
        public const int CHANNEL_RESULT_FREQERR_HZ = 5;
        public const int CHANNEL_RESULT_PEAKEVM = 6;
        public const int CHANNEL_RESULT_PILOTEVM = 7;
        public const int CHANNEL_RESULT_PKPWR = 8;
        public const int CHANNEL_RESULT_QERROR = 9;
        public const int CHANNEL_RESULT_RMSEVM = 10;
        public const int CHANNEL_RESULT_SYMCLKERR = 11;
        public const int CHANNEL_RESULT_SYNCCORR = 12;
        public const int CHANNEL_RESULT_TIMEOFF = 13;
        public const int CHANNEL_RESULT_TIMINGSKEW = 14;
        public const int STREAM_RESULT_CPE = 15;
        public const int STREAM_RESULT_CPEDEGREE = 16;
        public const int STREAM_RESULT_DATAEVM = 17;
        public const int STREAM_RESULT_PEAKEVM = 18;
        public const int STREAM_RESULT_PILOTEVM = 19;
        public const int STREAM_RESULT_RMSEVM = 20;
    }
}
