/*
 * Chooses contiguous or non-contiguous carrier allocation. Contiguous has value 0, so it is the
 * enum's default.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public enum NR5GCarrierAllocType
    {
        [ScpiName("CONTiguous")]
        [GuiName("Contiguous")]
        Contiguous = 0,

        [ScpiName("NCONtiguous")]
        [GuiName("Non-Contiguous")]
        NonContiguous = 1,
    };
}
