// Stand-in for the host platform's command (SCPI) and UI layer: INumericQuantizationProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Moves an entered value onto the values a setting allows.
    public interface INumericQuantizationProvider : IStepProvider
    {
        double AdjustValue(double candidate);
    }
    // Every implementation in use quantizes doubles, so the typed form is also the untyped one.
    public interface INumericQuantizationProvider<T> : INumericQuantizationProvider
    {
        new T AdjustValue(T candidate);
    }
}
