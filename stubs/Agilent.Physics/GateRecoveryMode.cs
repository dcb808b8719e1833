// Stand-in for the host platform's physics and hardware layer: GateRecoveryMode (Agilent.Physics).
namespace Agilent.Physics
{
    public class GateRecoveryMode
    {
    }
}
