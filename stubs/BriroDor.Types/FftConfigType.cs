// Stand-in for the host platform's data model: FftConfigType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FftConfigType
    {
        ParamAdjEstimator,
        SaReal64HannExtremeDynamicRange,
        ChirpSweep,
    }
}
