// Stand-in for the host platform's services: ExaInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class ExaInstNFDatabase
    {
    }
}
