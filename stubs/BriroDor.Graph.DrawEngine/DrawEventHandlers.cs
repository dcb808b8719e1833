// Stand-in for the host platform's graphs and drawing engine: the Windows Forms graph control's draw events
// that the platform's utilities do not declare (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public delegate void DrawAfterBackgroundEventHandler(object sender, BriroDor.Utils.DrawTraceEventArgs e);
    public delegate void DrawAfterDataEventHandler(object sender, BriroDor.Utils.DrawTraceEventArgs e);
    public delegate void DrawAfterMarkerEventHandler(object sender, BriroDor.Utils.DrawTraceEventArgs e);
}
