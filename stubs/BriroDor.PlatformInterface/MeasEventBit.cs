// Stand-in for the host platform's services: MeasEventBit (BriroDor.PlatformInterface), the bits of the measurement event condition register.
namespace BriroDor.PlatformInterface
{
    [System.Flags]
    public enum MeasEventBit
    {
        ADCOverload = 1,
        NewMessage = 2,
        RunningEvent = 4,
        TestEvent = 8,
    }
}
