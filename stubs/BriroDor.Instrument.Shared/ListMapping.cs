// Stand-in for the host platform's physics and hardware layer: ListMapping (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ListMapping
    {
    }
}
