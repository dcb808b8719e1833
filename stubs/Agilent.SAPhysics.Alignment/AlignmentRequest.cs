// Stand-in for the host platform's physics and hardware layer: AlignmentRequest (Agilent.SAPhysics.Alignment).
namespace Agilent.SAPhysics.Alignment
{
    public class AlignmentRequest
    {
    }
}
