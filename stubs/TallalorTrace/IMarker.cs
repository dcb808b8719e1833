// Stand-in for the host platform's VSA engine: IMarker (TallalorTrace).
namespace TallalorTrace
{
    public interface IMarker
    {
    }
}
