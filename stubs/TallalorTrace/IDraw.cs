// Stand-in for the host platform's VSA engine: IDraw (TallalorTrace).
namespace TallalorTrace
{
    public interface IDraw
    {
    }
}
