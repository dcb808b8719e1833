// Stand-in for the host platform's VSA engine: Markers (TallalorTrace).
namespace TallalorTrace
{
    public interface Markers : IMarkers
    {
    }
}
