// Stand-in for the host platform's command (SCPI) and UI layer: INumericStepProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface INumericStepProvider
    {
    }
    public interface INumericStepProvider<T>
    {
    }
}
