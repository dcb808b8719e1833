// Stand-in for the host platform's data model: MsrSemTotalSpanDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MsrSemTotalSpanDepInfo : global::Common.DR.DependencyInfo
    {
        public static string AcquisitionSpanDepInfo_BtsRefCh { get; set; }
        public static string AcquisitionSpanDepInfo_MsRefCh { get; set; }
        public static object NonContiguousMeasRegionDepInfo { get; set; }
        public static object OffsetFreqDefineArrayDepInfo { get; set; }
        public static string OffsetMeasBwDepInfo_BTS { get; set; }
        public static string OffsetMeasBwDepInfo_MS { get; set; }
        public static string OffsetResBwListParamArrayDepInfo_BTS { get; set; }
        public static string OffsetResBwListParamArrayDepInfo_MS { get; set; }
        public static string OffsetSideDepInfo_BTS { get; set; }
        public static string OffsetSideDepInfo_MS { get; set; }
        public static string OffsetStateDepInfo_BTS { get; set; }
        public static string OffsetStateDepInfo_MS { get; set; }
        public static string OffsetStopFrequencyDepInfo_BTS { get; set; }
        public static string OffsetStopFrequencyDepInfo_MS { get; set; }
    }
}
