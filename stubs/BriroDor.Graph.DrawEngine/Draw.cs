// Stand-in for the host platform's graphs and drawing engine: Draw (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class Draw
    {
        public System.Drawing.Color[] AltColor { get; set; }
        public System.Drawing.Color AvgColor { get; set; }
        public float AvgLineWidth { get; set; }
        public int BarBitRevMsb { get; set; }
        public System.Drawing.Color[] BarColors { get; set; }
        public System.Drawing.Color[] Color { get; set; }
        public TallalorTrace.TrcGraphType[] GraphType { get; set; }
        public bool IsBarBitRev { get; set; }
        public bool IsMinMaxConnect { get; set; }
        public bool IsOnlySymbols { get; set; }
        public bool IsVisible { get; set; }
        public float[] LineWidth { get; set; }
        public System.Drawing.Color[] MgnColor { get; set; }
        public int[] Order { get; set; }
        public TallalorTrace.TrcPointType PointType { get; set; }
        public System.Drawing.Color[] SegColors { get; set; }
        public int ShapeSize { get; set; }
        public TallalorTrace.TrcShape ShapeType { get; set; }
        public System.Drawing.Color SymColor { get; set; }
        public TallalorTrace.TrcStateType SymPilotShape { get; set; }
        public float SymPilotSize { get; set; }
        public TallalorTrace.TrcStateDrawType SymStateExtent { get; set; }
        public TallalorTrace.TrcStateType SymStateShape { get; set; }
        public float SymStateSize { get; set; }
        public TallalorTrace.TrcSymbolDrawType SymType { get; set; }
        public bool Visible { get; set; }
        public int LineWidthPix(int p0) { return default; }
        public System.Drawing.Color SegColorAt(int segment) { return default; }
    }
}
