// Stand-in for the host platform's services: SweepTypeUI (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class SweepTypeUI
    {
    }
}
