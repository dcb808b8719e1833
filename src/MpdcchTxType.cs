/*
 * Maps the two MPDCCH transmission types to SCPI tokens and display labels.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    public enum MpdcchTxType
    {
        [ScpiName("LOCalized")]
        [GuiName("Localized")]
        Localized = 0,

        [ScpiName("DISTributed")]
        [GuiName("Distributed")]
        Distributed = 1
    }
}
