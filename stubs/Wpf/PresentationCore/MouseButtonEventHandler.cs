// Run-time stand-in for WPF (PresentationCore, absent under Mono): MouseButtonEventHandler and its event data
// (System.Windows.Input).
namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : System.EventArgs
    {
    }
}
