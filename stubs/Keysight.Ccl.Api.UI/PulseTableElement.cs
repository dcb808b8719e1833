// Stand-in for the host platform's command (SCPI) and UI layer: PulseTableElement (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum PulseTableElement
    {
        BaseLevel,
        DroopDb,
        DutyCycle,
        FallTime,
        FrequencyMean,
        FrequencyPeakToPeakDeviation,
        FrequencyRange,
        Modulation,
        NumColumns,
        OffsetFromTrigger,
        PeakLevel,
        PhaseMean,
        PhaseRange,
        Pri,
        PulseNumber,
        PulseStartTimestamp,
        RiseTime,
        TopLevel,
        Width,
    }
}
