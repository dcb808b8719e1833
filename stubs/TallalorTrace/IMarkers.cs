// Stand-in for the host platform's VSA engine: IMarkers (TallalorTrace).
namespace TallalorTrace
{
    public interface IMarkers
    {
    }
}
