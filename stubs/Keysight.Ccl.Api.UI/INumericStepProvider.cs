// Stand-in for the host platform's command (SCPI) and UI layer: INumericStepProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Gives the value that stepCount up (positive) or down (negative) steps lead to; the plain one steps doubles.
    public interface INumericStepProvider : IStepProvider, INumericStepProvider<double>
    {
        new double GetNextValue(double currentValue, int stepCount);
    }
    public interface INumericStepProvider<T> : IStepProvider
    {
        T GetNextValue(T currentValue, int stepCount);
    }
}
