// Stand-in for the host platform's VSA engine: ITraceDraw2 (TallalorTrace).
namespace TallalorTrace
{
    public interface ITraceDraw2
    {
    }
}
