// Stand-in for the host platform's services: Mxa50GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Mxa50GHzInstNFDatabase
    {
    }
}
