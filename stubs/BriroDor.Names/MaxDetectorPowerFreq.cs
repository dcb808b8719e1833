// Stand-in for the host platform's services: MaxDetectorPowerFreq (BriroDor.Names).
namespace BriroDor.Names
{
    public class MaxDetectorPowerFreq
    {
    }
}
