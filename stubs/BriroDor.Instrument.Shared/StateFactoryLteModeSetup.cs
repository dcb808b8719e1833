// Stand-in for the host platform's physics and hardware layer: StateFactoryLteModeSetup (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class StateFactoryLteModeSetup
    {
        public static double FRAME_TRIGGER_PERIOD { get; set; }
        public static double PERIODIC_TIMER_SYNC_HOLDOFF { get; set; }
    }
}
