// Stand-in for the host platform's data model: RtsaHistogram (BriroDor.Types).
namespace BriroDor.Types
{
    public class RtsaHistogram
    {
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DensityMap { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
