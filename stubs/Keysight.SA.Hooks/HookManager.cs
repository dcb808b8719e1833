// Stand-in for the host platform's services: HookManager (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class HookManager
    {
    }
}
