// Stand-in for the host platform's command (SCPI) and UI layer: SATimeDataElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class SATimeDataElement : TimeDataElement
    {
    }
}
