// Stand-in for the host platform's measurement engines and signal processing: RegionTraceHolder (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class RegionTraceHolder
    {
        public RegionTraceHolder(object p0, object p1, object p2, object p3, Agilent.Common.MemoryManager.ArraySegmentEx<float> p4, Agilent.Common.MemoryManager.ArraySegmentEx<float> p5, Agilent.Common.MemoryManager.ArraySegmentEx<float> p6, Agilent.Common.MemoryManager.ArraySegmentEx<float> p7) { }
        public RegionTraceHolder() { }
    }
}
