// Stand-in for the host platform's data model: LteCommonMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteCommonMeas
    {
        PredefDSGUpConfigKey,
        PredefGPLengthModeKey,
        PredefDmrsConfigKey,
    }
}
