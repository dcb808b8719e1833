// Stand-in for the host platform's data model: RfBurstTriggerLevelType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RfBurstTriggerLevelType
    {
        Absolute,
        Relative,
        absolute,
        RelMask,
        ABSOLUTE,
        RELATIVE,
        RfBurstTriggerLevelAbsolute,
        Peak,
    }
}
