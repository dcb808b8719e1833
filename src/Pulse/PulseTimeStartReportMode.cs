using BriroDor.Types;

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Pulse
{
    /// <summary>
    /// This enumeration is for the time start time report mode.
    /// </summary>
    public enum PulseTimeStartReportMode
    {
        /// <summary>
        /// Time start is reported relative to first pulse in the data record.
        /// </summary>
        [ScpiName("FPULse")]
        [EnumGuiName("PulseTimeStartReportModeRelativeToFirstPulse")]
        RelativeToFirstPulse,

        /// <summary>
        /// Time start is reported relative to trigger.
        /// </summary>
        [ScpiName("TRIGger")]
        [EnumGuiName("PulseTimeStartReportModeRelativeToTrigger")]
        RelativeToTrigger
    }
}
