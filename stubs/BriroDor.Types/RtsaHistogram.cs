// Stand-in for the host platform's data model: RtsaHistogram (BriroDor.Types).
namespace BriroDor.Types
{
    public class RtsaHistogram
    {
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DensityMap { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public void GetEntry(int x, int y, out float density, out float bright)
        {
            int i = y * Width + x;
            density = DensityMap != null && x >= 0 && y >= 0 && x < Width && i < DensityMap.Length ? DensityMap[i] : 0f;
            bright = density;
        }
    }
}
