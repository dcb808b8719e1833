using BriroDor.InstConfiguration;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// The keys of a trace's data state as the trace data helpers name them. The keys stand in
    /// StateKey and NameStringMeas; IdxShort is the data type of the short index arrays (the
    /// subcarrier type and data label index arrays) written with ItemArrayDataSet.
    /// </summary>
    public static class TraceState
    {
        public const string AliasedData = StateKey.ALIASED_DATA;
        public const string DemodType = StateKey.DEMOD_TYPE;
        public const string DisplayAllLines = StateKey.DISP_ALL_LINES;
        public const string FreqValidMax = StateKey.FREQ_VALID_MAX;
        public const string FreqValidMin = StateKey.FREQ_VALID_MIN;
        public const string InputZoom = StateKey.INPUT_ZOOM;
        public const string PowerData = StateKey.PWR_DATA;
        public const string TrcLedBits = StateKey.TRC_LED_BITS;
        public const string TrcLedReason = StateKey.TRC_LED_REASON;
        public const string XCenterHackDisable = StateKey.X_CENTER_HACK_DISABLE;
        public const string XDomain = StateKey.X_DOMAIN;
        public const string XSegmentDelta = StateKey.X_SEGMENT_DELTA;
        public const string XSegmentStart = StateKey.X_SEGMENT_START;
        public const string XUnit = StateKey.X_UNIT;
        public const string XValidMax = StateKey.X_VALID_MAX;
        public const string XValidMin = StateKey.X_VALID_MIN;
        public const string YUnit = StateKey.Y_UNIT;
        public const string ZeroPadding = StateKey.ZERO_PADDING;
        public static readonly string MeasCenter = NameStringMeas.MeasCenter;
        public const short IdxShort = (short)VectorXYYStndType.VX_TYPE_RS1;
    }
}
