// Run-time stand-in for WPF (PresentationCore, absent under Mono): FontFamily (System.Windows.Media).
namespace System.Windows.Media
{
    public class FontFamily
    {
    }
}
