// Stand-in for the host platform's physics and hardware layer: SpecificInstrument (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SpecificInstrument
    {
    }
}
