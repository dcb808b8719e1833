// Stand-in for the host platform's services: MeasEventBit (BriroDor.PlatformInterface).
namespace BriroDor.PlatformInterface
{
    public class MeasEventBit
    {
    }
}
