// Stand-in for the host platform's command (SCPI) and UI layer: ConvertAmplitudeAndPower (Keysight.Ccl.Api.UnitConversions).
namespace Keysight.Ccl.Api.UnitConversions
{
    public class ConvertAmplitudeAndPower
    {
    }
}
