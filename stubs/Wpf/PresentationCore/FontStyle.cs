// Run-time stand-in for WPF (PresentationCore, absent under Mono): FontStyle (System.Windows), a font's style value.
namespace System.Windows
{
    public struct FontStyle
    {
    }
}
