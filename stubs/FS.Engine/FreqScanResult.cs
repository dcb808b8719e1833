// Stand-in for the host platform's services: FreqScanResult (FS.Engine).
namespace FS.Engine
{
    public class FreqScanResult
    {
    }
}
