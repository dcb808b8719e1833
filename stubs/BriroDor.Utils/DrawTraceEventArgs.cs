// Stand-in for the host platform's services: DrawTraceEventArgs (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DrawTraceEventArgs : System.EventArgs
    {
    }
}
