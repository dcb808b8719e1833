// Stand-in for the host platform's physics and hardware layer: FinalPhaseL1DepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class FinalPhaseL1DepInfo
    {
    }
}
