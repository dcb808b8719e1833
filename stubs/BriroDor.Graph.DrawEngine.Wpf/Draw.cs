// Stand-in for the host platform's graphs and drawing engine: Draw (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// Holds a graph's drawing settings (colors, line widths, symbol and state shapes, visibility)
    /// as plain settable properties; LineWidthPix and SegColorAt ignore their arguments and return
    /// default values.
    /// </summary>
    public class Draw
    {
        public System.Windows.Media.Color[] AltColor { get; set; }
        public System.Windows.Media.Color AvgColor { get; set; }
        public float AvgLineWidth { get; set; }
        public int BarBitRevMsb { get; set; }
        public System.Windows.Media.Color[] BarColors { get; set; }
        public System.Windows.Media.Color[] Color { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.GraphDrawType[] GraphType { get; set; }
        public bool IsBarBitRev { get; set; }
        public bool IsMinMaxConnect { get; set; }
        public bool IsOnlySymbols { get; set; }
        public bool IsVisible { get; set; }
        public float[] LineWidth { get; set; }
        public System.Windows.Media.Color[] MgnColor { get; set; }
        public int[] Order { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcPointType PointType { get; set; }
        public System.Windows.Media.Color[] SegColors { get; set; }
        public int ShapeSize { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcShape ShapeType { get; set; }
        public System.Windows.Media.Color SymColor { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcStateType SymPilotShape { get; set; }
        public float SymPilotSize { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcStateDrawType SymStateExtent { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcStateType SymStateShape { get; set; }
        public float SymStateSize { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcSymbolDrawType SymType { get; set; }
        public bool Visible { get; set; }
        public int LineWidthPix(int p0) { return default; }
        public System.Windows.Media.Color SegColorAt(int segment) { return default; }
    }
}
