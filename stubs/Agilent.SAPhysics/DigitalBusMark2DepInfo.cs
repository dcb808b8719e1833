// Stand-in for the host platform's physics and hardware layer: DigitalBusMark2DepInfo (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class DigitalBusMark2DepInfo
    {
    }
}
