// Stand-in for the host platform's graphs and drawing engine: the WPF graph's drawing hooks
// (BriroDor.Graph.DrawEngine.Wpf), raised around each part it draws.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public delegate void DrawBeforeBackgroundEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawAfterBackgroundEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawAfterDataEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawBeforeMarkerEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawAfterMarkerEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawBeforeMarkerInxEventHandler(object sender, DrawTraceEventArgs e);
    public delegate void DrawAfterMarkerInxEventHandler(object sender, DrawTraceEventArgs e);
}
