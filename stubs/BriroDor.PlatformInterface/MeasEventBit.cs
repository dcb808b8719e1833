// Stand-in for the host platform's services: MeasEventBit (BriroDor.PlatformInterface).
namespace BriroDor.PlatformInterface
{
    public class MeasEventBit
    {
        public static int ADCOverload { get; set; }
        public static int NewMessage { get; set; }
        public static int RunningEvent { get; set; }
        public static int TestEvent { get; set; }
    }
}
