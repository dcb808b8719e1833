// Stand-in for the host platform's physics and hardware layer: DdsLoopLoMapping (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DdsLoopLoMapping
    {
    }
}
