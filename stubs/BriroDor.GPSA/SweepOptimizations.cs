// Stand-in for the host platform's services: SweepOptimizations (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SweepOptimizations
    {
    }
}
