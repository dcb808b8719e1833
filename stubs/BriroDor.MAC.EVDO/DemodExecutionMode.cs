// Stand-in for the host platform's measurement engines and signal processing: DemodExecutionMode (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public enum DemodExecutionMode
    {
        InitializeDemodMacSettingAndMakeCompleteTrace,
        ReanalyzeDemodMacAndMeasurementOnlyWithoutComplete,
        FromIQAcq,
        FromSavedIqRawData,
        Acquisition,
        FastPostProcess,
        Capture,
        Full,
        Simple,
        CmasOffsetDetect,
    }
}
