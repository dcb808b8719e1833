// Stand-in for the host platform's command (SCPI) and UI layer: QueryParameterValue (Keysight.Ccl.Api.UI.Scpi).
using Keysight.Ccl.Api.UI;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // What a query asks for: the current value or the setting's limits or default.
    public enum QueryParameterValue
    {
        Preset,
        [ScpiName("MINimum")] MINIMUM,
        [ScpiName("MAXimum")] MAXIMUM,
        [ScpiName("DEFault")] DEFAULT,
        Minimum = MINIMUM,
        Maximum = MAXIMUM,
        Min = MINIMUM,
        Max = MAXIMUM,
        DEF = DEFAULT,
        ApMinimum = MINIMUM,
        ApMaximum = MAXIMUM,
        ApDefault = DEFAULT,
    }
}
