/*
 * Lists the component carrier configuration presets. NONE is 0, and ETC1 to ETC3 follow implicitly
 * as 1, 2 and 3.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public enum NR5GComponentCarrierConfigPreset
    {
        [ScpiName("NONE")]
        [GuiName("NONE")]
        NONE = 0,

        [ScpiName("ETC1")]
        [GuiName("ETC1")]
        ETC1,
        
        [ScpiName("ETC2")]
        [GuiName("ETC2")]
        ETC2,

        [ScpiName("ETC3")]
        [GuiName("ETC3")]
        ETC3,
    };
}
