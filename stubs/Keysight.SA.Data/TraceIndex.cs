// Stand-in for the host platform's data model: TraceIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceIndex
    {
    }
}
