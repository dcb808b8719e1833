// Stand-in for the host platform's services: MAMWindowPosition (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum MAMWindowPosition
    {
        Left,
    }
}
