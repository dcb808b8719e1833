// Stand-in for the host platform's data model: MEqualizerModeType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MEqualizerModeType
    {
        None,
        Off,
        Equalizer,
        SpecInvAndEuqalizer,
        Normal,
        Enabled,
        EnabledMirrorSpectrum,
    }
}
