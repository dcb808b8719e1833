// Stand-in for the host platform's services: MaxDetectorPower (BriroDor.Names).
namespace BriroDor.Names
{
    public class MaxDetectorPower
    {
    }
}
