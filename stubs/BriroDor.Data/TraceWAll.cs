// Stand-in for the host platform's data model: TraceWAll (BriroDor.Data).
namespace BriroDor.Data
{
    public class TraceWAll
    {
    }
}
