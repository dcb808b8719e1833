// Stand-in for the host platform's services: ListSequencerOrfsResults (Agilent.TMFrameworkInternal.DataVisualization), the results of one measurement
// in the list sequencer's result vector: first those its remote result registers.
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public enum ListSequencerOrfsResults
    {
        SequencerResult_Modulation,
        SequencerResult_Switching_TypeM,
        SequencerResult_Switching_TypeM100,
        SequencerResult_Switching,
        OrfsPassFail,
        OrfsPowerControlLevel,
        OrfsModRef,
        OrfsModExt1Neg_Rel,
        OrfsSwitchingRef,
        OrfsSwitchingExt1Neg_Rel,
    }
}
