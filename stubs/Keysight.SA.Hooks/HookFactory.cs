// Stand-in for the host platform's services: HookFactory (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class HookFactory
    {
    }
}
