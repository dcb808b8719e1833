// Stand-in for the host platform's physics and hardware layer: SAInstrument (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SAInstrument
    {
    }
}
