// Stand-in for the host platform's physics and hardware layer: ChirpMode (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class ChirpMode
    {
    }
}
