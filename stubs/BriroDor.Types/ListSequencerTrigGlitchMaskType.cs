// Stand-in for the host platform's data model: ListSequencerTrigGlitchMaskType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerTrigGlitchMaskType
    {
        None,
        Off,
        AbsoluteTime,
        SQ,
        FSTate,
        Auto,
    }
}
