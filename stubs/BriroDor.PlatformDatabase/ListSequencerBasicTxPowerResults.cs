// Stand-in for the host platform's services: ListSequencerBasicTxPowerResults (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class ListSequencerBasicTxPowerResults
    {
        public static object BasicAvgPowerResult { get; set; }
        public static object BasicTxPowerTotalPassCount { get; set; }
        public static global::BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults SequencerResult_ocXdBc_Avg { get; set; }
        public static global::BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults SequencerResult_ocXdBc_FallingEdge { get; set; }
        public static global::BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults SequencerResult_ocXdBc_Offset { get; set; }
        public static global::BriroDor.PlatformDatabase.ListSequencerBasicTxPowerResults SequencerResult_ocXdBc_Peak { get; set; }
    }
}
