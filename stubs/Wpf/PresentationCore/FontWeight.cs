// Run-time stand-in for WPF (PresentationCore, absent under Mono): FontWeight (System.Windows), a font's weight value.
namespace System.Windows
{
    public struct FontWeight
    {
    }
}
