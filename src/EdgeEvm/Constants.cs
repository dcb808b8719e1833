namespace BriroDor.Measurements.EdgeEvm
{
    public class Constants
    {
        public const double LimitTestPass = 0;
        public const double LimitTestFail = 1;
        /// <summary>
        /// Written into results that could not be computed; InvalidValue is the same number.
        /// </summary>
        public const double ReservedResultValue = -999;
        public const double InvalidValue = ReservedResultValue;

        // AutoAtten
        public const double AutoAttenDefaultAcqTime = 5E-3;

        // Peak Search
        public const double PeakSearchPeriodInSec = 5E-3;

        public const double AutoAttenIFBW = 2.5E6;

        // Symbol Table
        public const int NbSymbolLength = 142;      // NB_CFG_SRU_LENGTH
        public const int HbSymbolLength = 169;      // HB_CFG_SRU_LENGTH
        public const int NbMidambleLength = 26;     // NB_MIDAMBLE_SRU_LENGTH
        public const int HbMidambleLength = 31;     // HB_MIDAMBLE_SRU_LENGTH
        public const int MaxPointsPerSymbolForGMSK = 10;    // EDGE Applicaiton Note


        // pass fail index
        public const int PassFailIdEvmRms = 0;
        public const int PassFailIdEvmPeak = 1;
        public const int PassFailIdEvm95Tile = 2;
        public const int PassFailIdIqOffset = 3;
        public const int PassFailIdFreqError = 4;
        public const int PassFailIdPhaseErrRms = 5;
        public const int PassFailIdPhaseErrPeak = 6;
        /// <summary>
        /// One past the last pass/fail id, so it can size arrays indexed by the ids above.
        /// </summary>
        public const int PassFailIdLastIndex = 7;

        public const string UnitSymbols = " symb";
        public const int NumOfMeasTraces = 25;
        /// <summary>
        /// Trace counts kept apart from display indices; PrimaryTrace, MaxHoldTrace and
        /// MinHoldTrace are separate view indices.
        /// </summary>
        public const int NumOfInternalTraces = 1;
        /// <summary>
        /// Bounds and default for scale per division; the margin is used when normalizing the Y
        /// scale.
        /// </summary>
        public const double YDivValueDefMax = 1E10;
        public const double YDivValueDefMin = 0.1;
        public const double YDivValueDefault = 1;
        public const double YScaleNormalizeMargin = 0.5;

        // Constellation Diagram
        public const int NumOfViews = 3; // Slot, Main x Main, Main x Secondary
        public const int NumOfWindows = 4;   // Slot, IQ, Main x Main, Main x Secondary

        // Main x Main
        public const int PrimaryTrace = 0;  // primary trace index
        public const int MaxHoldTrace = 1;  // max hold trace index
        public const int MinHoldTrace = 2;  // min hold trace index
        public const int NumOfDivs = 10;
        public const int DefaultXTitleLocX = 200;
        public const int DefaultXTitleLocY = 262;
        public const double IQ_TRACE_OFFSET = 0.5;

        public const double IQ_POINTS_PER_SYMBOL_GMSK = 10.0;

        public const int NUM_OF_X_DIVS = 10;
        public const int NUM_OF_Y_DIVS = 10;

        /// <summary>
        /// Equal to double.MinValue, so no finite value falls below this threshold.
        /// </summary>
        public const double MinDisplayThreshold = -1.7976931348623157E+308;  //System.Double.MinValue;
    }
}
