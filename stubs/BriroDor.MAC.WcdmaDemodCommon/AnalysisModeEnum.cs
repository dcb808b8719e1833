// Stand-in for the host platform's measurement engines and signal processing: AnalysisModeEnum (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum AnalysisModeEnum
    {
        DESIRE_SLOT,
        PCG,
        analysisPeakDelayPowerMaximum,
        analysisSlotIndicated,
        START_SLOT,
        ADAPTIVE_SYNC,
        DESIRED_SLOT_ANALYSIS,
        STANDARD_ANALYSIS,
    }
}
