// Stand-in for the host platform's services: ComponentResourceManager (System.Resources).
namespace System.Resources
{
    public class ComponentResourceManager
    {
    }
}
