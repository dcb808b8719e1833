// Stand-in for the host platform's data model: TimeFrequencyUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TimeFrequencyUnit
    {
        Frequency,
        FrequencyDomain,
        FrequencyHz,
        HZ,
        Hertz,
        HertzUnit,
        Hz,
        PERCENT,
        SEC,
        SECond,
        Sec,
        Second,
        Seconds,
        Time,
        TimeDomain,
        TimeS,
        TimeSpan,
        hertz,
    }
}
