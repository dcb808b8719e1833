// Stand-in for the host platform's data model: MsrSemTotalSpanDepInfo (Keysight.SA.Data), with the
// names of the rules the SEM total-span rule follows (each rule's name is its member name).
namespace Keysight.SA.Data
{
    public class MsrSemTotalSpanDepInfo : global::Common.DR.DependencyInfo
    {
        public const string AcquisitionSpanDepInfo_BtsRefCh = "AcquisitionSpanDepInfo_BtsRefCh";
        public const string AcquisitionSpanDepInfo_MsRefCh = "AcquisitionSpanDepInfo_MsRefCh";
        public const string NonContiguousMeasRegionDepInfo = "NonContiguousMeasRegionDepInfo";
        public const string OffsetFreqDefineArrayDepInfo = "OffsetFreqDefineArrayDepInfo";
        public const string OffsetMeasBwDepInfo_BTS = "OffsetMeasBwDepInfo_BTS";
        public const string OffsetMeasBwDepInfo_MS = "OffsetMeasBwDepInfo_MS";
        public const string OffsetResBwListParamArrayDepInfo_BTS = "OffsetResBwListParamArrayDepInfo_BTS";
        public const string OffsetResBwListParamArrayDepInfo_MS = "OffsetResBwListParamArrayDepInfo_MS";
        public const string OffsetSideDepInfo_BTS = "OffsetSideDepInfo_BTS";
        public const string OffsetSideDepInfo_MS = "OffsetSideDepInfo_MS";
        public const string OffsetStateDepInfo_BTS = "OffsetStateDepInfo_BTS";
        public const string OffsetStateDepInfo_MS = "OffsetStateDepInfo_MS";
        public const string OffsetStopFrequencyDepInfo_BTS = "OffsetStopFrequencyDepInfo_BTS";
        public const string OffsetStopFrequencyDepInfo_MS = "OffsetStopFrequencyDepInfo_MS";
    }
}
