// Stand-in for the host platform's graphs and drawing engine: ScaleConvert (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part,
// conversions between points, values and pixels of its graph, from the graph's scale, data and size.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public class ScaleConvert
    {
        internal DrawEngineCtl Owner;
        private Scale Sc { get { return Owner != null ? Owner.CScale : new Scale(); } }
        private double PlotWidth { get { return Owner != null ? Owner.Width : 0; } }
        private double PlotHeight { get { return Owner != null ? Owner.Height : 0; } }
        private Trace Tr(int trace) { return Owner != null && trace >= 0 && trace < Owner.CData.Count ? Owner.CData[trace] : null; }
        private static int Clamp(int v, int max) { return v < 0 ? 0 : v > max ? max : v; }
        public double CoordAtX(double x) { return default; }
        public double CoordAtY(double y) { return default; }
        public double DensityAtXY(System.Drawing.Point point) { return default; }
        public double DensityAtXYPix(System.Drawing.Point pixel) { return default; }
        public int PixAtScan(int scan) { return default; }
        public int PixAtX(double x, bool gridLimit) { var sc = Sc; double span = sc.XAxisMax - sc.XAxisMin; int pix = span != 0 ? (int)System.Math.Round((x - sc.XAxisMin) / span * PlotWidth) : 0; return gridLimit ? Clamp(pix, (int)PlotWidth) : pix; }
        public int PixAtY(double y, bool gridLimit) { var sc = Sc; double span = sc.YMax - sc.YMin; int pix = span != 0 ? (int)System.Math.Round((sc.YMax - y) / span * PlotHeight) : 0; return gridLimit ? Clamp(pix, (int)PlotHeight) : pix; }
        public int PntAtX(double x, int trace) { var t = Tr(trace); if (t == null || t.Count == 0) return 0; if (t.XValues != null) { int best = 0; for (int i = 1; i < t.XValues.Length; i++) if (System.Math.Abs(t.XValues[i] - x) < System.Math.Abs(t.XValues[best] - x)) best = i; return best; } return t.XDelta != 0 ? Clamp((int)System.Math.Round((x - t.XFirst) / t.XDelta), t.Count - 1) : 0; }
        public int PntAtXYPix(System.Drawing.Point pix, int trace) { return PntAtX(XAtPix((int)pix.X), trace); }
        public int ScanAtPix(int pixel) { return default; }
        public double SegAtPnt(int point) { return default; }
        public double TimeAtScan(int scan) { return default; }
        public double XAtPix(int pix) { var sc = Sc; double w = PlotWidth; return w > 0 ? sc.XAxisMin + pix * (sc.XAxisMax - sc.XAxisMin) / w : sc.XAxisMin; }
        public double XAtPnt(int pnt, int trace) { var t = Tr(trace); if (t == null) return 0; if (t.XValues != null && pnt >= 0 && pnt < t.XValues.Length) return t.XValues[pnt]; return t.XFirst + pnt * t.XDelta; }
        public double XAtXYPix(System.Drawing.Point pix) { return XAtPix((int)pix.X); }
        public double YAtPix(int pix) { var sc = Sc; double h = PlotHeight; return h > 0 ? sc.YMax - pix * (sc.YMax - sc.YMin) / h : sc.YMax; }
        public double YAtPnt(int pnt, int trace) { var t = Tr(trace); if (t == null) return 0; int i = t.IsComplex ? 2 * pnt : pnt; return i >= 0 && i < t.Values.Length ? t.Values[i] : 0; }
        public double YAtXYPix(System.Drawing.Point pix) { return YAtPix((int)pix.Y); }
        public double ZAtPnt(int pnt, int trace) { var t = Tr(trace); if (t == null || !t.IsComplex) return 0; int i = 2 * pnt + 1; return i >= 0 && i < t.Values.Length ? t.Values[i] : 0; }
        // The first trace's point, where the caller names no trace.
        public double XAtPnt(int pnt) { return XAtPnt(pnt, 0); }
        public double YAtPnt(int pnt) { return YAtPnt(pnt, 0); }
        public double ZAtPnt(int pnt) { return ZAtPnt(pnt, 0); }
        public int PntAtX(double x) { return PntAtX(x, 0); }
        public int PntAtXYPix(System.Drawing.Point pix) { return PntAtXYPix(pix, 0); }
    }
}
