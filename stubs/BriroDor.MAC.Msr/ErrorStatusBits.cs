// Stand-in for the host platform's measurement engines and signal processing: ErrorStatusBits (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public enum ErrorStatusBits
    {
        ERROR_NONE,
        SyncError,
        DemodError,
        BurstNotFound,
        ADCOverRange,
        NONE,
        None,
        Normal,
        none,
        BURST_TRACE_MISSING,
        TOO_MANY_BAD_SUBCARRIER,
        GSM_BURST_SEARCH_FAIL,
        ADC_OVER_RANGE,
    }
}
