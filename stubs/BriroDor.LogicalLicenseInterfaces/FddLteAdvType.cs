// Stand-in for the host platform's services: FddLteAdvType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum FddLteAdvType
    {
        CALTE_Ber,
        CALTE_NB_InBand,
        CIOT,
        EMTC,
        ENHANCED_FEATURES_GENERAL,
        FDD_LTE,
        FDD_LTE_ADVANCED,
        FEATURE_LTEADVFDD,
        InBandEmissions,
        IqOffset,
    }
}
