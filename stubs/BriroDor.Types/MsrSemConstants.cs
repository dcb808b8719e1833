// Stand-in for the host platform's data model: MsrSemConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MsrSemConstants
    {
        public const string OffsetStopFrequencyBTS = "OffsetStopFrequencyBTS";
        public const string OffsetStateBTS = "OffsetStateBTS";
        public const string OffsetSideBTS = "OffsetSideBTS";
        public const string OffsetMeasBWBTS = "OffsetMeasBWBTS";
        public const string OffsetResolutionBWBTS = "OffsetResolutionBWBTS";
        public const string OffsetStopFrequencyMS = "OffsetStopFrequencyMS";
        public const string OffsetStateMS = "OffsetStateMS";
        public const string OffsetSideMS = "OffsetSideMS";
        public const string OffsetMeasBWMS = "OffsetMeasBWMS";
        public const string OffsetResolutionBWMS = "OffsetResolutionBWMS";
    }
}
