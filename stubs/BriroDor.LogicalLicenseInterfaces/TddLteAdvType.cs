// Stand-in for the host platform's services: TddLteAdvType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum TddLteAdvType
    {
        CALTE_Ber,
        EMTC,
        ENHANCED_FEATURES_GENERAL,
        FEATURE_LTEADVTDD,
        InBandEmissions,
        IqOffset,
        TDD_LTE,
        TDD_LTE_ADVANCED_BASE,
    }
}
