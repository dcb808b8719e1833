// Stand-in for the host platform's measurement engines and signal processing: WcdmaDemodUtil (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WcdmaDemodUtil
    {
        public static int GetCodeLevel(object symbolRate) { return default; }
        public static object AnalysisPcgInterval { get; set; }
        public static int AnalysisPcgOffset { get; set; }
        public static object DownlinkString { get; set; }
        public static int EDpdchCodeIndex { get; set; }
        public static int EDpdchCodeLevel { get; set; }
        public static object HsdpcchBurstOff { get; set; }
        public static object HsdpcchBurstOn { get; set; }
        public static object IorqBurstOff { get; set; }
        public static object IorqBurstOn { get; set; }
        public static int ModIdStandard { get; set; }
        public static int ModIdUser { get; set; }
        public static int PkCdeCodeLevelBase { get; set; }
        public static int PkCdeCodeLevelMobile { get; set; }
        public static object PowerBurstOff { get; set; }
        public static object PowerBurstOn { get; set; }
        public static object UplinkString { get; set; }
        public static object iPartString { get; set; }
        public static object iqPartString { get; set; }
        public static object qPartString { get; set; }
    }
}
