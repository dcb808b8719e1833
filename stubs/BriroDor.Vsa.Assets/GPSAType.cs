// Stand-in for the host platform's VSA engine: GPSAType (BriroDor.Vsa.Assets).
namespace BriroDor.Vsa.Assets
{
    public enum GPSAType
    {
    }
}
