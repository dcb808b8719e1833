// Stand-in for the host platform's services: PxaInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class PxaInstNFDatabase
    {
    }
}
