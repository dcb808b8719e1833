// Stand-in for the host platform's services: WiMaxOfdmaMap (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class WiMaxOfdmaMap
    {
    }
}
