// Stand-in for the host platform's services: WCDMAType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum WCDMAType
    {
        ENHANCED_OPT_A,
        ENHANCED_OPT_MEQUALIZER,
        HSPA,
        HSPA_PLUS,
        HSUPA,
        HSUPA_cdp,
        NE5091B_MEQ,
        NE5091B_MODES,
        WCDMA,
    }
}
