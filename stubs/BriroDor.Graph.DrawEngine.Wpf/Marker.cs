// Stand-in for the host platform's graphs and drawing engine: Marker (BriroDor.Graph.DrawEngine.Wpf),
// a marker of a WPF graph. It keeps the settings and position it is given.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class Marker
    {
        public System.Windows.Media.Color Color { get; set; }
        public bool IsOnDataPoint { get; set; }
        public bool IsSetZDelayed { get; set; }
        public bool IsTrackPeak { get; set; }
        public bool IsVisible { get; set; }
        public System.Windows.Point Location { get; set; }
        public double PixHeight { get; set; }
        public double PixWide { get; set; }
        public double PixYOffset { get; set; }
        public int Position { get; set; }
        public BriroDor.Graph.DrawEngine.MkrRefType Reference { get; set; }
        public double ScanTime { get; set; }
        public double Seg { get; set; }
        public BriroDor.Graph.DrawEngine.MkrShapeType Shape { get; set; }
        public string Text { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double YCustom { get; set; }
        public double Z { get; set; }
        public MkrMoveType LastMove { get; private set; }
        public void MoveTo(MkrMoveType how) { LastMove = how; }
        public void MoveTo(TrcMkrMove how) { LastMove = (MkrMoveType)how; }
    }
}
