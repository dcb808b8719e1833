// Stand-in for the host platform's services: M9391InstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class M9391InstNFDatabase
    {
    }
}
