// Stand-in for the host platform's services: AveragingMethod (BriroDor.Interop).
namespace BriroDor.Interop
{
    public enum AveragingMethod
    {
        LinearRms,
        Maximum,
        Minimum,
        Off,
    }
}
