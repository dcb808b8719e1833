// Stand-in for the host platform's measurement engines and signal processing: DemodFlowModeType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum DemodFlowModeType
    {
        Normal,
        EVDO1x,
        EVDO1xSimple,
        flowModeRadioConfiguration,
    }
}
