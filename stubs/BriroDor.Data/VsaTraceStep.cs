// Stand-in for the host platform's data model: VsaTraceStep (BriroDor.Data).
namespace BriroDor.Data
{
    public class VsaTraceStep
    {
    }
}
