// Run-time stand-in for WPF (PresentationCore, absent under Mono): UIElement (System.Windows), the base of the
// elements the drawing engine's stand-in derives from; it belongs to its creator's dispatcher (WindowsBase).
namespace System.Windows
{
    public class UIElement : System.Windows.Threading.DispatcherObject
    {
    }
}
