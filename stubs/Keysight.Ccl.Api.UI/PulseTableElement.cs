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
        // The count of the columns above: it stays the last member.
        NumColumns,
    }
}
