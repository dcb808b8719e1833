namespace BriroDor.Measurements
{
    /// <summary>
    /// Constants of the power vs time results generator. A cleared result holds the -999 sentinel
    /// that the results state factory gives the power results as their default; the GSM burst
    /// mode array holds one entry per slot of a frame. The messages the generator posts carry the
    /// SCPI execution error number, the standard class for a condition met while measuring.
    /// </summary>
    public static class MeasResultConstants
    {
        public const double RESET_POWER = -999.0;
        public const int RESET_POWER_INT = -999;
        public const int RESET_POINT = -999;
        public const double RESET_TIME = -999.0;
        public const int MAX_NUM_OF_BURSTS = 8;
        public const int MEAS_ERROR_CONDITION = -200;
        public const int BURST_SYNC_TIME_CLOSE_BUT_NOT_FOUND_WARNING = -200;
    }
}
