// Stand-in for the host platform's command (SCPI) and UI layer: FeatureScpiBuilder (Keysight.Ccl.Api.ApplicationFramework).
namespace Keysight.Ccl.Api.ApplicationFramework
{
    public class FeatureScpiBuilder
    {
    }
}
