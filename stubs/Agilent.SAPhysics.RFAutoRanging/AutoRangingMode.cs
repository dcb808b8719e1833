// Stand-in for the host platform's physics and hardware layer: AutoRangingMode (Agilent.SAPhysics.RFAutoRanging).
namespace Agilent.SAPhysics.RFAutoRanging
{
    public enum AutoRangingMode
    {
        Peak,
    }
}
