// Stand-in for the host platform's VSA engine: TraceThread (TallalorTrace).
namespace TallalorTrace
{
    public interface TraceThread : ITraceThread
    {
    }
}
