// Stand-in for the host platform's services: PhaseNoiseType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum PhaseNoiseType
    {
        AdvancedFilter,
        Background,
        PhaseNoiseLogarithmicPlot,
        PostProcessing,
    }
}
