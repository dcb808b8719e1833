// Stand-in for the host platform's physics and hardware layer: RegionTraceHolder (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class RegionTraceHolder
    {
    }
}
