// Stand-in for the host platform's services: SystemInfo (Keysight.Dca.Instrumentation).
namespace Keysight.Dca.Instrumentation
{
    public class SystemInfo
    {
    }
}
