// Stand-in for the host platform's services: SingleLoopTriStateLoMapping (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class SingleLoopTriStateLoMapping
    {
    }
}
