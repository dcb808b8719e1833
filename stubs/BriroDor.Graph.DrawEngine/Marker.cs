// Stand-in for the host platform's graphs and drawing engine: Marker (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("00000000-0000-0000-0000-000000000000"), System.Runtime.InteropServices.CoClass(typeof(GraphMarker))]
    public interface Marker
    {
        System.Drawing.Color Color { get; set; }
        bool IsOnDataPoint { get; set; }
        bool IsSetZDelayed { get; set; }
        bool IsTrackPeak { get; set; }
        bool IsVisible { get; set; }
        System.Drawing.Point Location { get; set; }
        BriroDor.Types.MarkerMode Mode { get; set; }
        BriroDor.GPSA.ITimePlots Plot { get; set; }
        short PixHeight { get; set; }
        short PixWide { get; set; }
        short PixYOffset { get; set; }
        int Position { get; set; }
        BriroDor.Graph.DrawEngine.MkrRefType Reference { get; set; }
        double ScanTime { get; set; }
        double Seg { get; set; }
        BriroDor.Graph.DrawEngine.MkrShapeType Shape { get; set; }
        string Text { get; set; }
        BriroDor.GPSA.IXYData Trace { get; set; }
        int TraceNum { get; set; }
        bool Visible { get; set; }
        double X { get; set; }
        double XBucket { get; set; }
        double Y { get; set; }
        double YCustom { get; set; }
        double Z { get; set; }
        int ZIndex { get; set; }
        void MoveTo(TallalorTrace.TrcMkrMove move);
        void MoveTo(BriroDor.Graph.DrawEngine.Wpf.MkrMoveType move);
    }
}
