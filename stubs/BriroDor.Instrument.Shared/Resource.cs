// Stand-in for the host platform's physics and hardware layer: Resource (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Resource
    {
    }
}
