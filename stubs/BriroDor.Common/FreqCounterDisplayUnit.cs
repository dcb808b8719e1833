// Stand-in for the host platform's services: FreqCounterDisplayUnit (BriroDor.Common).
namespace BriroDor.Common
{
    public enum FreqCounterDisplayUnit
    {
        Hertz,
    }
}
