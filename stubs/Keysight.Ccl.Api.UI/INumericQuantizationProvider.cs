// Stand-in for the host platform's command (SCPI) and UI layer: INumericQuantizationProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Moves an entered value onto the values a setting allows.
    public interface INumericQuantizationProvider
    {
        double AdjustValue(double candidate);
    }
    public interface INumericQuantizationProvider<T>
    {
        T AdjustValue(T candidate);
    }
}
