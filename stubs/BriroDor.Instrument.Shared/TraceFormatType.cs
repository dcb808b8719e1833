// Stand-in for the host platform's physics and hardware layer: TraceFormatType (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum TraceFormatType
    {
        SpecGram,
    }
}
