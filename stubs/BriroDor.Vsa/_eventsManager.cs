// Stand-in for the host platform's VSA engine: _eventsManager (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class _eventsManager
    {
    }
}
