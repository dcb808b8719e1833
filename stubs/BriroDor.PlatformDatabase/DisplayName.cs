// Stand-in for the host platform's services: DisplayName (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class DisplayName
    {
    }
}
