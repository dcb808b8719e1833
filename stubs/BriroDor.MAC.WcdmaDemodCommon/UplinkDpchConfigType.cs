// Stand-in for the host platform's measurement engines and signal processing: UplinkDpchConfigType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public class UplinkDpchConfigType
    {
    }
}
