// Stand-in for the host platform's graphs and drawing engine: Map (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// Holds the map's color, scan range and sum-scale settings as plain properties; Clear and
    /// SumScaleMinMax do nothing, and ColorAt returns a default color.
    /// </summary>
    public class Map
    {
        public BriroDor.Graph.DrawEngine.Wpf.MapType Appearance { get; set; }
        public short ColorCount { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcMapColorType ColorType { get; set; }
        public double[] Colors { get; set; }
        public short Enhance { get; set; }
        public int FirstScan { get; set; }
        public double Height { get; set; }
        public bool IsFirstScanFixed { get; set; }
        public bool IsHeightFixed { get; set; }
        public bool IsScanSelect { get; set; }
        public bool IsSumContinuous { get; set; }
        public bool IsSumScaleAuto { get; set; }
        public int LastScan { get; set; }
        public int MaxScans { get; set; }
        public System.Windows.Media.Color MkrColor { get; set; }
        public System.Windows.Media.Color ScanColor { get; set; }
        public int SumCount { get; set; }
        public short SumDataBytes { get; set; }
        public int SumScaleMax { get; set; }
        public int SumScaleMin { get; set; }
        public double Threshold { get; set; }
        public System.Windows.Media.Color[] UserColors { get; set; }
        public void Clear() { }
        public System.Windows.Media.Color ColorAt(int index) { return default; }
        public void SumScaleMinMax(int p0, int p1) { }
    }
}
