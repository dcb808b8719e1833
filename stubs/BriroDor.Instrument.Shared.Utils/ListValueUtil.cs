// Stand-in for the host platform's physics and hardware layer: ListValueUtil (BriroDor.Instrument.Shared.Utils).
namespace BriroDor.Instrument.Shared.Utils
{
    public class ListValueUtil
    {
    }
}
