// Stand-in for the host platform's services: DependencyPropertyNames (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class DependencyPropertyNames
    {
    }
}
