// Stand-in for the host platform's measurement engines and signal processing: UplinkSignatureType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum UplinkSignatureType
    {
        UPLINK_AUTO,
    }
}
