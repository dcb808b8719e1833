// Run-time stand-in for WPF (PresentationCore, absent under Mono): Color (System.Windows.Media), a colour value.
namespace System.Windows.Media
{
    public struct Color
    {
    }
}
