/*
 * Declares the IF gain states with SCPI and GUI names. Other is 0, so it is the default value.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LteAdvEvm
{
    public enum IfGainState
    {
        [ScpiName("OTHer")]
        [GuiName("Other")]
        Other = 0,

        [ScpiName("HIGH")]
        [GuiName("High Gain")]
        High = 1,

        [ScpiName("LOW")]
        [GuiName("Low Gain")]
        Low = 2,

    }
}
