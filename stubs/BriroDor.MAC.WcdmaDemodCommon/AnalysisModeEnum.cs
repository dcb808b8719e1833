// Stand-in for the host platform's measurement engines and signal processing: AnalysisModeEnum (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum AnalysisModeEnum
    {
        PCG,
        DESIRE_SLOT,
        analysisPeakDelayPowerMaximum,
        analysisSlotIndicated,
        ADAPTIVE_SYNC,
        START_SLOT,
        STANDARD_ANALYSIS,
        DESIRED_SLOT_ANALYSIS,
    }
}
