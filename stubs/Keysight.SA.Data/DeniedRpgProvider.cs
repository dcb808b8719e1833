// Stand-in for the host platform's data model: DeniedRpgProvider (Keysight.SA.Data), a knob (RPG)
// provider that refuses to turn: the value stays where it is.
namespace Keysight.SA.Data
{
    public class DeniedRpgProvider : Keysight.Ccl.Api.UI.IStepProvider
    {
        public double NextStepValue(double currentValue) { return currentValue; }
    }
}
