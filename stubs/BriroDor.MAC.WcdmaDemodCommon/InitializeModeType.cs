// Stand-in for the host platform's measurement engines and signal processing: InitializeModeType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum InitializeModeType
    {
        INITMEAS_FIRST_TIME_INIT,
        INITMEAS_STATE_CHANGE,
        COLD_START,
        InitializeComputationArrays,
    }
}
