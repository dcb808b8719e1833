// Stand-in for the host platform's services: ListSequencerBasicTxPowerResults (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public enum ListSequencerBasicTxPowerResults
    {
        BasicAvgPowerResult,
        BasicTxPowerTotalPassCount,
        SequencerResult_ocXdBc_Avg,
        SequencerResult_ocXdBc_FallingEdge,
        SequencerResult_ocXdBc_Offset,
        SequencerResult_ocXdBc_Peak,
    }
}
