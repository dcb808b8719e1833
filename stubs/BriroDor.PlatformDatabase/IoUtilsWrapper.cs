// Stand-in for the host platform's services: IoUtilsWrapper (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class IoUtilsWrapper
    {
    }
}
