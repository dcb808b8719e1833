// Stand-in for the host platform's data model: TraceMarkerModeStateFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceMarkerModeStateFactory
    {
    }
}
