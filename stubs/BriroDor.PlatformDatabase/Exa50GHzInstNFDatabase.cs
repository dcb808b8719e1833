// Stand-in for the host platform's services: Exa50GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Exa50GHzInstNFDatabase
    {
    }
}
