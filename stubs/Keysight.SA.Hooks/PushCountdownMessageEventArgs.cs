// Stand-in for the host platform's services: PushCountdownMessageEventArgs (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class PushCountdownMessageEventArgs : System.EventArgs
    {
    }
}
