// Stand-in for the host platform's VSA engine: VsaExtRefType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaExtRefType
    {
        vsaExtRefType_Internal,
        vsaExtRefType_External,
        vsaExtRefType_1dotSixGig,
    }
}
