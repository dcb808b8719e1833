// Stand-in for the host platform's services: M9393InstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class M9393InstNFDatabase
    {
    }
}
