// Stand-in for the host platform's data model: WiMaxVsaOFDMAProfile (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class WiMaxVsaOFDMAProfile
    {
        public static object WiMaxVsaOFDMAProfileMobile { get; set; }
        public static object Wibro { get; set; }
        public static object Y05 { get; set; }
    }
}
