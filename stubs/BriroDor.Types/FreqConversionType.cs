// Stand-in for the host platform's data model: FreqConversionType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum FreqConversionType
    {
        Off,
        HighSide,
        LowSide,
        BasicMode,
        Local,
        Mixer,
        Presel,
        Auto,
    }
}
