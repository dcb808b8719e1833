// Stand-in for the host platform's command (SCPI) and UI layer: INumericSequenceProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface INumericSequenceProvider
    {
    }
    public interface INumericSequenceProvider<T>
    {
    }
}
