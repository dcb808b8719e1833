// Stand-in for the host platform's VSA engine: VsaAcquireStateType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaAcquireStateType
    {
        vsaAcquire_Inactive,
    }
}
