/*
 * Channel types to display, each with a GUI label and a SCPI name. Values run pilot 0, mac 1, data
 * 2, preamble 3, overall1 4, overall2 5.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum DisplayChTypeEnum
    {
        [GuiName("MAC"), ScpiName("MAC")]
        mac = 1,
        [GuiName("Overall1"), ScpiName("ALL1")]
        overall1 = 4,
        [GuiName("Overall2"), ScpiName("ALL2")]
        overall2 = 5,
        [GuiName("Data"), ScpiName("DATA")]
        data = 2,
        [GuiName("Preamble"), ScpiName("PREamble")]
        preamble = 3,
        [ScpiName("PILot"), GuiName("Pilot")]
        pilot = 0
    }
}
