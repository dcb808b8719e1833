/*
 * Chooses simultaneous or sequential acquisition. The member names Synchronous and Sequenced
 * differ from their GUI labels.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public enum NR5GAcquisitionMode
    {
        [ScpiName("SIMultaneous")]
        [GuiName("Simultaneous")]
        Synchronous = 0,

        [ScpiName("SEQuential")]
        [GuiName("Sequential")]
        Sequenced = 1,
    };
}
