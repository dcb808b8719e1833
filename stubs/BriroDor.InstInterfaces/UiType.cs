// Stand-in for the host platform's data model: UiType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum UiType
    {
        BT,
        Both,
        Keyboard,
        MultiTouch,
        MultiTouchDisplay,
        Normal_UI,
        WPF,
        Wct,
        Win32,
        Wpf,
        eVxE10,
    }
}
