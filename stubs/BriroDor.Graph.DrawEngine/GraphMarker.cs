// Stand-in for the host platform's graphs and drawing engine: the marker a Windows Forms graph keeps
// (BriroDor.Graph.DrawEngine). It keeps the settings and position it is given.
namespace BriroDor.Graph.DrawEngine
{
    public class GraphMarker : Marker
    {
        public System.Drawing.Color Color { get; set; }
        public bool IsOnDataPoint { get; set; }
        public bool IsSetZDelayed { get; set; }
        public bool IsTrackPeak { get; set; }
        public bool IsVisible { get; set; }
        public System.Drawing.Point Location { get; set; }
        public BriroDor.Types.MarkerMode Mode { get; set; }
        public BriroDor.GPSA.ITimePlots Plot { get; set; }
        public short PixHeight { get; set; }
        public short PixWide { get; set; }
        public short PixYOffset { get; set; }
        public int Position { get; set; }
        public BriroDor.Graph.DrawEngine.MkrRefType Reference { get; set; }
        public double ScanTime { get; set; }
        public double Seg { get; set; }
        public BriroDor.Graph.DrawEngine.MkrShapeType Shape { get; set; }
        public string Text { get; set; }
        public BriroDor.GPSA.IXYData Trace { get; set; }
        public int TraceNum { get; set; }
        public bool Visible { get; set; }
        public double X { get; set; }
        public double XBucket { get; set; }
        public double Y { get; set; }
        public double YCustom { get; set; }
        public double Z { get; set; }
        public int ZIndex { get; set; }
        public void MoveTo(TallalorTrace.TrcMkrMove how) { }
        public void MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType how) { }
        public GraphMarker() { }
        // A marker set up in a form's designer: its point shape, its two cursor lines, whether it shows, the X and Y
        // formats and units of its readout, and its label.
        public GraphMarker(Agilent.TMFrameworkInternal.DataVisualization.Shape shape, Agilent.TMFrameworkInternal.DataVisualization.Line xLine,
            Agilent.TMFrameworkInternal.DataVisualization.Line yLine, bool visible, string xFormat, string xUnit, string yFormat, string yUnit, string text)
        { Visible = visible; Text = text; }
    }
}
