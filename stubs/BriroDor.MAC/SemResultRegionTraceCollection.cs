// Stand-in for the host platform's measurement engines and signal processing: SemResultRegionTraceCollection (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SemResultRegionTraceCollection
    {
        public double CalcMarkerYValue(double markerX) { return default; }
        public void CopyTrace(object source) { }
        public void Initialize(Agilent.Common.MemoryManager.ArraySegmentEx<float>[] regionArrays, object p1, object p2, object p3) { }
        public void SetStartStopNaN() { }
        public SemResultRegionTraceCollection(int regionCount) { }
        public SemResultRegionTraceCollection() { }
    }
}
