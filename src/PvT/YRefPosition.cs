/*
 * Vertical reference positions for PvT: Top is 0, Center 1 and Bottom 2, each with a SCPI name.
 */
namespace BriroDor.Measurements.PvT
{
    using Keysight.Ccl.Api.UI;

    public enum YRefPosition
    {
        [ScpiName("CENTer")]
        Center = 1,
        [ScpiName("BOTTom")]
        Bottom = 2,
        [ScpiName("TOP")]
        Top = 0
    }
}
