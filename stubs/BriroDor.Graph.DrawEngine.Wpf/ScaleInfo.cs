// Stand-in for the host platform's graphs and drawing engine: ScaleInfo (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class ScaleInfo
    {
        public int AvgCount { get; set; }
        public int CoordOffset { get; set; }
        public int CoordTruncate { get; set; }
        public int Count { get; set; }
        public int DataOffset { get; set; }
        public bool IsDualY { get; set; }
        public bool IsMap { get; set; }
        public bool IsYImagWatts { get; set; }
        public bool IsYRealWatts { get; set; }
        public bool IsYWatts { get; set; }
        public int ScanBottom { get; set; }
        public int ScanCount { get; set; }
        public double XAxisMax { get; set; }
        public double XAxisMin { get; set; }
        public string XAxisPeakUnit { get; set; }
        public string XAxisScalarUnit { get; set; }
        public string YPeakUnit { get; set; }
        public string YScalarUnit { get; set; }
        public double AvgAt(int p0) { return default; }
        public double[] Data(bool p0, BriroDor.Graph.DrawEngine.Wpf.DataPartType p1, int p2) { return default; }
        public double XDelta(int p0) { return default; }
        public double XFirst(int p0) { return default; }
    }
}
