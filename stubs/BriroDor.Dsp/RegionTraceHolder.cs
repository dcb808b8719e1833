// Stand-in for the host platform's measurement engines and signal processing: RegionTraceHolder (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class RegionTraceHolder
    {
    }
}
