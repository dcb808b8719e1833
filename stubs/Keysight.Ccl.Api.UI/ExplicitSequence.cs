// Stand-in for the host platform's command (SCPI) and UI layer: ExplicitSequence (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class ExplicitSequence
    {
    }
    public class ExplicitSequence<T>
    {
    }
}
