// Stand-in for the host platform's services: MAMEngine (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class MAMEngine
    {
    }
}
