// Stand-in for the host platform's data model: TraceWAll (BriroDor.Data).
namespace BriroDor.Data
{
    public enum TraceWAll
    {
        None,
        AllT,
        AllF,
        Reference,
    }
}
