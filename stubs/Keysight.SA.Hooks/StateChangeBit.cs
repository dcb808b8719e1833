// Stand-in for the host platform's services: StateChangeBit (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum StateChangeBit
    {
        App,
        Meas,
    }
}
