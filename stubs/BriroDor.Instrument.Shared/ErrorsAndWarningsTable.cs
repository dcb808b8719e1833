// Stand-in for the host platform's physics and hardware layer: ErrorsAndWarningsTable (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ErrorsAndWarningsTable
    {
    }
}
