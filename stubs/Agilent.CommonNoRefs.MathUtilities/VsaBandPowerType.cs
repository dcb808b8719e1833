// Stand-in for the host platform's services: VsaBandPowerType (Agilent.CommonNoRefs.MathUtilities).
namespace Agilent.CommonNoRefs.MathUtilities
{
    public enum VsaBandPowerType
    {
        VsaBandDensity,
        VsaBandPower,
        VsaBandPowerHz,
        VsaBandPowerNormalized,
    }
}
