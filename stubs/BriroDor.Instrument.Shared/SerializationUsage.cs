// Stand-in for the host platform's physics and hardware layer: SerializationUsage (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum SerializationUsage
    {
        InstrumentState,
    }
}
