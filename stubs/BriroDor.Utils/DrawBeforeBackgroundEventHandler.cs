// Stand-in for the host platform's services: DrawBeforeBackgroundEventHandler (BriroDor.Utils).
namespace BriroDor.Utils
{
    public delegate void DrawBeforeBackgroundEventHandler(object sender, DrawTraceEventArgs e);
}
