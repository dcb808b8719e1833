using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte
{
    /// <summary> Frame index number </summary>
    public enum LteFrameIndexNum
    {
        /// <summary> Frame index number 0 </summary>
        [ScpiName("F0")]
        [GuiName("Frame 0")]
        Frame0=0,
        /// <summary> Frame index number 1 </summary>
        [ScpiName("F1")]
        [GuiName("Frame 1")]
        Frame1=1
    }
}
