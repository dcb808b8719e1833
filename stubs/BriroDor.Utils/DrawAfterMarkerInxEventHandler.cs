// Stand-in for the host platform's services: DrawAfterMarkerInxEventHandler (BriroDor.Utils).
namespace BriroDor.Utils
{
    public delegate void DrawAfterMarkerInxEventHandler(object sender, DrawTraceEventArgs e);
}
