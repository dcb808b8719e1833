// Stand-in for the host platform's services: Registry (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Registry
    {
    }
}
