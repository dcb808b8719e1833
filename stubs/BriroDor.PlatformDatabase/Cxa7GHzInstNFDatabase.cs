// Stand-in for the host platform's services: Cxa7GHzInstNFDatabase (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class Cxa7GHzInstNFDatabase
    {
    }
}
