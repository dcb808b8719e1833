// Stand-in for the host platform's services: Pxa50GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Pxa50GHzInstNFDatabase
    {
    }
}
