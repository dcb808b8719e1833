// Stand-in for the host platform's services: Uxa50GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Uxa50GHzInstNFDatabase
    {
    }
}
