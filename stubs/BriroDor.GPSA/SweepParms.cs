// Stand-in for the host platform's services: SweepParms (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SweepParms
    {
    }
}
