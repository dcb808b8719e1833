using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>Indicates the mode of the LO.</summary>
    public enum StaticLoMode
    {
        /// <summary> Indicates that the LO output mode setting is Auto, and we should look at various
        /// specifics of this measurement to determine if it's OK to run. </summary>
        [ScpiName("AUTO")]Auto = 10,
        /// <summary> Indicates that the LO output mode setting provides energy during the sweep, but only at a static frequency,
        /// and the signal source is NOT in track-mode. (LO static in normal mode.)</summary>
        [ScpiName("SLN")] SLN = 0,   //SingleLoNormal
        /// <summary> Indicates that the LO output mode setting provides energy during the sweep, but only at a static frequency,
        /// and the signal source IS in track-mode. (LO static ina Wide Span mode)</summary>
        [ScpiName("SLW")] SLW = 1,   //SingleLoWide
        /// <summary> Indicates that the LO output mode setting provides two static frequencies that can be positinoed inside or outside the sweep, and the signal source is NOT in track-mode.
        /// (LO static in normal mode.) </summary>
        [ScpiName("DLN")] DLN = 2,   //DualLoNormal
        /// <summary>  Indicates that the LO output mode setting provides two static frequencies that can be positinoed inside or outside the sweep, and the signal source IS in track-mode.
        /// (LO static ina Wide Span mode) </summary>
        [ScpiName("DLW")] DLW = 3    //DualLoWide
    }
}
