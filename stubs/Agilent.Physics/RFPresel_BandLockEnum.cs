// Stand-in for the host platform's physics and hardware layer: RFPresel_BandLockEnum (Agilent.Physics).
namespace Agilent.Physics
{
    public class RFPresel_BandLockEnum
    {
    }
}
