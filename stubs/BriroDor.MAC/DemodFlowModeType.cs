// Stand-in for the host platform's measurement engines and signal processing: DemodFlowModeType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum DemodFlowModeType
    {
        flowModeRadioConfiguration,
        EVDO1xSimple,
        EVDO1x,
        Normal,
        FULL_MODE,
        BURST_MODE,
    }
}
