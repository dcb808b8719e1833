// Run-time stand-in for WPF (PresentationCore, absent under Mono): Brush (System.Windows.Media).
namespace System.Windows.Media
{
    public abstract class Brush
    {
    }
}
