// Stand-in for the host platform's services: MeterDetectorDepInfo (Common.Debug).
namespace Common.Debug
{
    public class MeterDetectorDepInfo
    {
    }
}
