// Stand-in for the host platform's measurement engines and signal processing: UplinkDpchConfigType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public class UplinkDpchConfigType
    {
        public static BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType CONF1 { get; set; }
        public static BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType CONF2W { get; set; }
        public static BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType CONF2WO { get; set; }
        public static BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType CONF3 { get; set; }
    }
}
