// Stand-in for the host platform's data model: TraceMode (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum TraceMode
    {
    }
}
