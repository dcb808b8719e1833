// Stand-in for the host platform's data model: ExtLOMode (BriroDor.Types). Several platform enums were merged
// here: the names of a fixed LO (the LO fixed, the IF swept) share a number.
namespace BriroDor.Types
{
    public enum ExtLOMode
    {
        Off,
        ExtLOIsFixedRFFreq,
        External,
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
        BoardMixer,
        ExternalMixer,
        LoTo3GHz,
        SingleFixed,
        // The names other callers give the noise figure LO mode's fixed LO share its number.
        Fixed = FixedOnly,
        FIXEDLO = FixedOnly,
        Internal = FixedOnly,
    }
}
