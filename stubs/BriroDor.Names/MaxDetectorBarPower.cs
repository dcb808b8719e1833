// Stand-in for the host platform's services: MaxDetectorBarPower (BriroDor.Names).
namespace BriroDor.Names
{
    public class MaxDetectorBarPower
    {
    }
}
