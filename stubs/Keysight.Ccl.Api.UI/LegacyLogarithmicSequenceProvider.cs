// Stand-in for the host platform's command (SCPI) and UI layer: LegacyLogarithmicSequenceProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LegacyLogarithmicSequenceProvider
    {
    }
    public class LegacyLogarithmicSequenceProvider<T>
    {
    }
}
