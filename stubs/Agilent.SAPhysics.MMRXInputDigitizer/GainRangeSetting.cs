// Stand-in for the host platform's physics and hardware layer: GainRangeSetting (Agilent.SAPhysics.MMRXInputDigitizer).
namespace Agilent.SAPhysics.MMRXInputDigitizer
{
    public enum GainRangeSetting
    {
        PN14_M13,
        PN2_M25,
        PN12_M15,
        PN22_M5,
        PN32_PN5,
    }
}
