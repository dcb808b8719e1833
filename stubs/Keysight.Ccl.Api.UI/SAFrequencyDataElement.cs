// Stand-in for the host platform's command (SCPI) and UI layer: SAFrequencyDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class SAFrequencyDataElement : FrequencyDataElement
    {
    }
}
