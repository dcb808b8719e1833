// Stand-in for the host platform's VSA engine: GPSAType (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public enum GPSAType
    {
        ExtBBDynamicRange,
        Undefined,
    }
}
