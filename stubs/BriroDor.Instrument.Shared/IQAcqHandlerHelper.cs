// Stand-in for the host platform's physics and hardware layer: IQAcqHandlerHelper (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class IQAcqHandlerHelper
    {
    }
}
