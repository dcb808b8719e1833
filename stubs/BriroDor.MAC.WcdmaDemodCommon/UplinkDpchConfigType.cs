// Stand-in for the host platform's measurement engines and signal processing: UplinkDpchConfigType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum UplinkDpchConfigType
    {
        CONF1,
        CONF2W,
        CONF2WO,
        CONF3,
    }
}
