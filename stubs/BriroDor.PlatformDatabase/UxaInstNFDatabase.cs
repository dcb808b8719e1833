// Stand-in for the host platform's services: UxaInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class UxaInstNFDatabase
    {
    }
}
