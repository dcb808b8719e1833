// Stand-in for the host platform's physics and hardware layer: FrequencyReferenceLockStatus (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum FrequencyReferenceLockStatus
    {
        FourPointEightGhzRefUnlocked,
        HundredMhzRefUnlocked,
        Locked,
        TenMhzRefUnlocked,
        Unlocked,
    }
}
