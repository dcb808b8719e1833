// Stand-in for the host platform's physics and hardware layer: InstrumentConfiguration (BriroDor.Instrument.Shared.Data).
namespace BriroDor.Instrument.Shared.Data
{
    public class InstrumentConfiguration
    {
    }
}
