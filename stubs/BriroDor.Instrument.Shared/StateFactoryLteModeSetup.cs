// Stand-in for the host platform's physics and hardware layer: StateFactoryLteModeSetup (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class StateFactoryLteModeSetup
    {
    }
}
