// Stand-in for the host platform's services: CommonDataNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class CommonDataNames
    {
    }
}
