// Stand-in for the host platform's command (SCPI) and UI layer: PulseTableSerializerData (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum PulseTableSerializerData
    {
        CumulativeStatsData,
        CurrentPulseStatsData,
        LongPulseTableData,
        PulseTableData,
    }
}
