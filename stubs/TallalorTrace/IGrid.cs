// Stand-in for the host platform's VSA engine: IGrid (TallalorTrace).
namespace TallalorTrace
{
    public interface IGrid
    {
    }
}
