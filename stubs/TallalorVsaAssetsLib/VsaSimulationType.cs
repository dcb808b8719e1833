// Stand-in for the host platform's VSA engine: VsaSimulationType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaSimulationType
    {
    }
}
