// Stand-in for the host platform's VSA engine: VsaInputType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaInputType
    {
        vsaInput_1_RF,
    }
}
