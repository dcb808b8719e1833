// Stand-in for the host platform's VSA engine: VsaExtRefType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaExtRefType
    {
    }
}
