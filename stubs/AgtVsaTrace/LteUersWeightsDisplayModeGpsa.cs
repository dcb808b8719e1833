// Stand-in for the host platform's VSA engine: LteUersWeightsDisplayModeGpsa (AgtVsaTrace).
namespace AgtVsaTrace
{
    public class LteUersWeightsDisplayModeGpsa
    {
    }
}
