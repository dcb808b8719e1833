// Stand-in for the host platform's services: VsaNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class VsaNames
    {
    }
}
