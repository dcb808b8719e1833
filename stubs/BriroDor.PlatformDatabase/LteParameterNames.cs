// Stand-in for the host platform's services: LteParameterNames (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class LteParameterNames
    {
    }
}
