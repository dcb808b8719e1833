// Stand-in for the host platform's data model: SigIDMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SigIDMode
    {
        PreselectorPreset,
        Active,
        NARROW,
        Overlapped,
        SigID,
        On,
        CpuShift,
        AutoTune,
        FastLock,
    }
}
