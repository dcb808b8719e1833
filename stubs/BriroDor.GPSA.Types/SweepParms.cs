// Stand-in for the host platform's services: SweepParms (BriroDor.GPSA.Types).
namespace BriroDor.GPSA.Types
{
    public class SweepParms
    {
    }
}
