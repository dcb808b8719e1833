// Stand-in for the host platform's measurement engines and signal processing: ErrorStatusBits (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public enum ErrorStatusBits
    {
        ERROR_NONE,
        ADCOverRange,
        BurstNotFound,
        DemodError,
        SyncError,
        Normal,
        none,
        ADC_OVER_RANGE,
        GSM_BURST_SEARCH_FAIL,
        TOO_MANY_BAD_SUBCARRIER,
        BURST_TRACE_MISSING,
        None,
        NONE,
    }
}
