// Stand-in for the host platform's VSA engine: OActiveIDThresholdSetModeIndex (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public enum OActiveIDThresholdSetModeIndex
    {
        OActiveIDThresholdSetModeIndex_Maximum,
        OActiveIDThresholdSetModeIndex_UserEntry,
    }
}
