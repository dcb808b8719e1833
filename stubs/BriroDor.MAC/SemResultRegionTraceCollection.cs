// Stand-in for the host platform's measurement engines and signal processing: SemResultRegionTraceCollection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SemResultRegionTraceCollection
    {
    }
}
