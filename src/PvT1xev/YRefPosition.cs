/*
 * Vertical reference positions with SCPI names. Top is 0, Center 1 and Bottom 2.
 */
namespace BriroDor.Measurements.PvT1xev
{
    using Keysight.Ccl.Api.UI;

    public enum YRefPosition
    {
        [ScpiName("BOTTom")]
        Bottom = 2,
        [ScpiName("CENTer")]
        Center = 1,
        [ScpiName("TOP")]
        Top = 0
    }
}
