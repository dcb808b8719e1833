// Stand-in for the host platform's VSA engine: ITraceThread (TallalorTrace).
namespace TallalorTrace
{
    public interface ITraceThread
    {
    }
}
