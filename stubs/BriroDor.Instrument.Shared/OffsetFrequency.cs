// Stand-in for the host platform's physics and hardware layer: OffsetFrequency (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class OffsetFrequency
    {
    }
}
