// Stand-in for the host platform's services: AbortEventArgs (BriroDor.Application).
namespace BriroDor.Application
{
    public class AbortEventArgs : System.EventArgs
    {
    }
}
