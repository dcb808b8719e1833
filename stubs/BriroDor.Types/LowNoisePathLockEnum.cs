// Stand-in for the host platform's data model: LowNoisePathLockEnum (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LowNoisePathLockEnum
    {
        None,
        LowBand,
        BothLockLnpEnable,
    }
}
