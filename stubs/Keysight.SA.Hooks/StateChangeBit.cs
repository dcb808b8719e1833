// Stand-in for the host platform's services: StateChangeBit (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class StateChangeBit
    {
        public static object App { get; set; }
        public static object Meas { get; set; }
    }
}
