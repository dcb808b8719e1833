// Stand-in for the host platform's VSA engine: VsaSimulationType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaSimulationType
    {
        vsaSimulation_VSA,
        vsaSimulation_PSA,
        vsaSimulation_Player,
        vsaSimulation_SG,
        vsaSimulation_none,
    }
}
