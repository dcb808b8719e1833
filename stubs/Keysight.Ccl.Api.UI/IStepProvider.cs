// Stand-in for the host platform's command (SCPI) and UI layer: IStepProvider (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public interface IStepProvider
    {
        double NextStepValue(double currentValue);
    }
}
