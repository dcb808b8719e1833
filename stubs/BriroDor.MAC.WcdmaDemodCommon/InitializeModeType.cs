// Stand-in for the host platform's measurement engines and signal processing: InitializeModeType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum InitializeModeType
    {
        INITMEAS_STATE_CHANGE,
        INITMEAS_FIRST_TIME_INIT,
        InitializeComputationArrays,
        COLD_START,
    }
}
