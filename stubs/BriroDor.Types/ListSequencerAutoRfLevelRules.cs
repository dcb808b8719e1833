// Stand-in for the host platform's data model: ListSequencerAutoRfLevelRules (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerAutoRfLevelRules
    {
        PeakPower,
        OptimizeMPAttenFastCapture,
        Auto,
        HighestSignificantPeak,
    }
}
