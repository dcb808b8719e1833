// Stand-in for the host platform's VSA engine: Marker (TallalorTrace), one marker of a trace graph.
namespace TallalorTrace
{
    public interface Marker : IMarker
    {
    }
}
