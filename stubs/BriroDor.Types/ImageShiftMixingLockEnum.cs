// Stand-in for the host platform's data model: ImageShiftMixingLockEnum (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ImageShiftMixingLockEnum
    {
        UnlockedMixing,
        LockedMixing,
        RunShiftMixingLocked,
        Auto,
        Unlocked,
        Locked,
    }
}
