// Stand-in for the host platform's physics and hardware layer: LastOverload (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class LastOverload
    {
    }
}
