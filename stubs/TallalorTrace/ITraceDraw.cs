// Stand-in for the host platform's VSA engine: ITraceDraw (TallalorTrace).
namespace TallalorTrace
{
    public interface ITraceDraw
    {
    }
}
