using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// IbwSpeed is 0 and therefore the default method, labeled Integration BW on screen.
    /// </summary>
    public enum AcpMeasMethod
    {
        /// <summary>
        /// The member name differs from the IBW command name; the command name is what is sent to
        /// the instrument.
        /// </summary>
        [ScpiName("IBW")]
        [GuiName("Integration BW")]
        IbwSpeed,

        /// <summary>
        /// IbwRange maps to the command name IBWRange and the screen label Filtered IBW.
        /// </summary>
        [ScpiName("IBWRange")]
        [GuiName("Filtered IBW")]
        IbwRange,

        /// <summary>
        /// Fast has the value 2.
        /// </summary>
        [ScpiName("FAST")]
        [GuiName("Fast")]
        Fast,
    }

    /// <summary>
    /// Specify time offset's unit, no matter that it's based on either set-up
    /// rows or measured value values.
    /// </summary>
    public enum TimeOffsetUnit
    {
        /// <summary>
        /// The screen label is applied only for the UI usage.
        /// </summary>
        [ScpiName("CHIP")]
        [EnumGuiName(UIUsage.UI, "Chip")]
        Chip,

        /// <summary>
        /// Second is 1, so an unset time offset unit defaults to chip.
        /// </summary>
        [ScpiName("SECond")]
        [EnumGuiName(UIUsage.UI, "Second")]
        Second
    }
}
