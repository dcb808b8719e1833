// Stand-in for the host platform's command (SCPI) and UI layer: ExplicitSequenceProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class ExplicitSequenceProvider
    {
    }
    public class ExplicitSequenceProvider<T>
    {
    }
}
