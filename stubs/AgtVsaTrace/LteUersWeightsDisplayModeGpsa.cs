// Stand-in for the host platform's VSA engine: LteUersWeightsDisplayModeGpsa (AgtVsaTrace).
namespace AgtVsaTrace
{
    public enum LteUersWeightsDisplayModeGpsa
    {
        RBsAveraged,
        RBs,
        Subcarriers,
    }
}
