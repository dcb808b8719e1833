// Stand-in for the host platform's measurement engines and signal processing: SemResultRegionTraceCollection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SemResultRegionTraceCollection
    {
        public double CalcMarkerYValue(double p0) { return default; }
        public void CopyTrace(object p0) { }
        public void Initialize(Agilent.Common.MemoryManager.ArraySegmentEx<float>[] p0, object p1, object p2, object p3) { }
        public void SetStartStopNaN() { }
        public SemResultRegionTraceCollection(int p0) { }
        public SemResultRegionTraceCollection() { }
    }
}
