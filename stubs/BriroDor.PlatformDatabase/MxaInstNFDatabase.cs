// Stand-in for the host platform's services: MxaInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class MxaInstNFDatabase
    {
    }
}
