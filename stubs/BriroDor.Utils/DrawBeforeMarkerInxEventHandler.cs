// Stand-in for the host platform's services: DrawBeforeMarkerInxEventHandler (BriroDor.Utils).
namespace BriroDor.Utils
{
    public delegate void DrawBeforeMarkerInxEventHandler(object sender, DrawTraceEventArgs e);
}
