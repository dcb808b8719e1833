// Stand-in for the host platform's command (SCPI) and UI layer: INumericSequenceProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface INumericSequenceProvider : IStepProvider
    {
        double GetNextValue(double currentValue, int stepCount);
    }
    public interface INumericSequenceProvider<T> : IStepProvider
    {
        T GetNextValue(T currentValue, int stepCount);
    }
}
