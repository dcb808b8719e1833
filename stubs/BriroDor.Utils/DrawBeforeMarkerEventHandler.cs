// Stand-in for the host platform's services: DrawBeforeMarkerEventHandler (BriroDor.Utils).
namespace BriroDor.Utils
{
    public delegate void DrawBeforeMarkerEventHandler(object sender, DrawTraceEventArgs e);
}
