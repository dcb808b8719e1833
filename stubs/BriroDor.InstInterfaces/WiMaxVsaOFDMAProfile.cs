// Stand-in for the host platform's data model: WiMaxVsaOFDMAProfile (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum WiMaxVsaOFDMAProfile
    {
        WiMaxVsaOFDMAProfileMobile,
        Wibro,
        Y05,
    }
}
