// Stand-in for the host platform's services: SweepOptimizations (BriroDor.GPSA), the sweep optimizations. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum SweepOptimizations
    {
        LowPhaseNoiseSweep,
    }
}
