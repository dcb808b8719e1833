// Stand-in for the host platform's services: SweepEngine (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SweepEngine
    {
    }
}
