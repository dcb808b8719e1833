// Stand-in for the host platform's VSA engine: VsaLocationType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaLocationType
    {
        VsaLocation_Invalid,
        vsaLocation_Unknown,
        vsaLocation_NonVolatile,
        vsaLocation_Memory,
    }
}
