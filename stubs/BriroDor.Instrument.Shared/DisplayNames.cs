// Stand-in for the host platform's physics and hardware layer: DisplayNames (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DisplayNames
    {
    }
}
