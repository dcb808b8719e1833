// Stand-in for the host platform's VSA engine: IMap (TallalorTrace).
namespace TallalorTrace
{
    public interface IMap
    {
    }
}
