// Stand-in for the host platform's physics and hardware layer: GainRangeSetting (Agilent.SAPhysics.MMRXInputDigitizer).
namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public class GainRangeSetting
    {
    }
}
