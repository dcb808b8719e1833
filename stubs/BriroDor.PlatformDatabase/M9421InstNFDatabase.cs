// Stand-in for the host platform's services: M9421InstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class M9421InstNFDatabase
    {
    }
}
