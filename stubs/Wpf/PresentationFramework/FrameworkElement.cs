// Run-time stand-in for WPF (PresentationFramework, absent under Mono): FrameworkElement (System.Windows), the
// base of the drawing engine's control stand-in.
namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
    }
}
