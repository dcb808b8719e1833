// Stand-in for the host platform's data model: TraceWOAll (BriroDor.Types).
namespace BriroDor.Types
{
    public class TraceWOAll
    {
    }
}
