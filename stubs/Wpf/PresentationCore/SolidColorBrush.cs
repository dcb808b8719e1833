// Run-time stand-in for WPF (PresentationCore, absent under Mono): SolidColorBrush (System.Windows.Media).
namespace System.Windows.Media
{
    public sealed class SolidColorBrush : Brush
    {
    }
}
