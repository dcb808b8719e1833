// Stand-in for the host platform's services: ScpiHooks (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class ScpiHooks
    {
    }
}
