// Stand-in for the host platform's services: WLANType (BriroDor.LogicalLicenseInterfaces).
namespace BriroDor.LogicalLicenseInterfaces
{
    public enum WLANType
    {
        AutoDetection,
        Demod11a,
        Demod11ax,
        Std80211bg,
        WLAN11ac,
        WLAN11ax,
        WLAN11axENG,
        WLANAcQAM1024W2,
        WLANAcT80W2,
        WLANAcW2,
        WLAN_FULL,
        WLAN_WLAN11AX_MFP,
        W_11AH,
    }
}
