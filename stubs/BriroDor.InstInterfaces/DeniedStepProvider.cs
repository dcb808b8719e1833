// Stand-in for the host platform's data model: DeniedStepProvider (BriroDor.InstInterfaces), a step
// provider that refuses to step: the value stays where it is.
namespace BriroDor.InstInterfaces
{
    public class DeniedStepProvider : Keysight.Ccl.Api.UI.IStepProvider
    {
        public double NextStepValue(double currentValue) { return currentValue; }
    }
}
