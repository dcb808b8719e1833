// Stand-in for the host platform's services: RegistryKeys (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegistryKeys
    {
    }
}
