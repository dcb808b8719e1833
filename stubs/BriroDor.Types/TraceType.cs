// Stand-in for the host platform's data model: TraceType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TraceType
    {
    }
}
