// Stand-in for the host platform's data model: LteCommonMeas (BriroDor.Types).
namespace BriroDor.Types
{
    public static class LteCommonMeas
    {
        public const string PredefDSGUpConfigKey = nameof(PredefDSGUpConfigKey);
        public const string PredefGPLengthModeKey = nameof(PredefGPLengthModeKey);
        public const string PredefDmrsConfigKey = nameof(PredefDmrsConfigKey);
    }
}
