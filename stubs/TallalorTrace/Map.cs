// Stand-in for the host platform's VSA engine: Map (TallalorTrace).
namespace TallalorTrace
{
    public interface Map : IMap
    {
    }
}
