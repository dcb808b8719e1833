// Stand-in for the host platform's services: Cxa26GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Cxa26GHzInstNFDatabase
    {
    }
}
