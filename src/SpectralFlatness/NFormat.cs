using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.SpectralFlatness
{
    // values must match Flatness SCPI command INIT:RESTArt state values
    public enum NFormat
    {
        [GuiName("20 MHz")]
        [ScpiName("M20")]
        M20 = 0,

        [GuiName("40 MHz")]
        [ScpiName("M40")]
        M40 = 1,

        [GuiName("Duplicate")]
        [ScpiName("DUPLicate")]
        DUPLicate = 2
    }
}
