// Stand-in for the host platform's physics and hardware layer: InstrumentConfigNames (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class InstrumentConfigNames
    {
    }
}
