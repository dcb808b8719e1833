/*
 * Gathers compile-time constants for the combined WCDMA measurement: frame and slot sizes,
 * acquisition times, display divisions, analysis result indices and per-offset result counts.
 * Being const, their values are embedded into callers when those are compiled.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    public class Constants
    {
        //
        // Constants or others in Measurement
        //
        public const int PtsPerChip = 8;
        public const int ComboPoints = 6;
        public const int MaxTotalSlotsNum = 15;
        public const int NumSlotsOfFrame = 15;
        /// <summary>
        /// With 15 slots per frame, a frame spans 2560 × 15 = 38400 chips.
        /// </summary>
        public const int NumChipsOfSlot = 2560;
        public const double MaxCaptureInterval = 1.0;
        /// <summary>
        /// Tied to ComboPoints, so it is 6 and changes whenever ComboPoints does.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = ComboPoints;
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.001;
        public const double AUTO_RANGE_DEFAULT_ACQ_TIME = 0.01;

        // Scale conversion between n, u, m, k. Used by cwcdma code, e.g. sweext
        public const double RATIO_USEC_TO_SEC = 0.000001;
        public const double INVALID_TIMEOFFSET_VALUE = 3840000.0;
        public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;

        public const int NUM_OF_X_DIVS = 10;
        public const int NUM_OF_Y_DIVS = 10;

        //
        // Constants or others in Analysis
        //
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

        public const string SCPI_NAME = "CWCDma";

        // number of scalar results per freq offset
        public const int NumRhoScalarResultsPerFreq = 18;
        public const int NumEvmqScalarResultsPerFreq = 6;
        public const int NumAcpScalarResultsPerFreq = 9;
    }
}
