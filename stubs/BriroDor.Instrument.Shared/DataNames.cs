// Stand-in for the host platform's physics and hardware layer: DataNames (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class DataNames
    {
    }
}
