// Stand-in for the host platform's command (SCPI) and UI layer: AccuracyFactory (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class AccuracyFactory
    {
    }
}
