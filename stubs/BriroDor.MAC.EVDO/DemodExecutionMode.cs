// Stand-in for the host platform's measurement engines and signal processing: DemodExecutionMode (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public enum DemodExecutionMode
    {
        FastPostProcess,
        Acquisition,
        ReanalyzeDemodMacAndMeasurementOnlyWithoutComplete,
        InitializeDemodMacSettingAndMakeCompleteTrace,
        Capture,
        FromSavedIqRawData,
        FromIQAcq,
        CmasOffsetDetect,
        Simple,
        Full,
    }
}
