// Stand-in for the host platform's command (SCPI) and UI layer: LinearSequenceProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public class LinearSequenceProvider
    {
    }
    public class LinearSequenceProvider<T>
    {
    }
}
