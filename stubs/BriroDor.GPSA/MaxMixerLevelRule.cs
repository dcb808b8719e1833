// Stand-in for the host platform's services: MaxMixerLevelRule (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class MaxMixerLevelRule
    {
    }
}
