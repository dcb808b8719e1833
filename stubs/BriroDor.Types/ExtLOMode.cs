// Stand-in for the host platform's data model: ExtLOMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ExtLOMode
    {
        Off,
        ExtLOIsFixedRFFreq,
        External,
        Fixed,
        FIXEDLO,
        OUTPUTLO,
        OneLO,
        List,
        FromInstrument,
        FromDUT,
        Tunable,
        LOFixedFreq,
        FixedOnly,
        SweptOnly,
        Auto,
        On,
        Coupled,
        Internal,
        BoardMixer,
        ExternalMixer,
        LoTo3GHz,
        SingleFixed,
    }
}
