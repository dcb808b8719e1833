using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.AcpMeasurement
{
    /// <summary>
    /// Defines trace detection type
    /// </summary>
    public enum DetectType
    {
        /// <summary>
        /// Average
        /// </summary>
        [ScpiName("AVERage")]
        [GuiName("Average")]
        Average,

        /// <summary>
        /// Maximum hold
        /// </summary>
        [ScpiName("MAXHold")]
        [GuiName("Max Hold")]
        Maxhold
    }
}
