// Stand-in for the host platform's data model: AutoAlignType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AutoAlignType
    {
        None,
        Off,
        AutoAlignNone,
        Standard,
        NoAlign,
        AutoOnPresetYorNorm,
        AutoOff,
    }
}
