// Stand-in for the host platform's measurement engines and signal processing: RegionTraceHolder (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class RegionTraceHolder
    {
        public RegionTraceHolder(double p0, double p1, double p2, double p3, Agilent.Common.MemoryManager.ArraySegmentEx<float> p4, Agilent.Common.MemoryManager.ArraySegmentEx<float> p5, Agilent.Common.MemoryManager.ArraySegmentEx<float> p6, Agilent.Common.MemoryManager.ArraySegmentEx<float> p7) { }
        public RegionTraceHolder() { }
    }
}
