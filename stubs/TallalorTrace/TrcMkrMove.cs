// Stand-in for the host platform's VSA engine: TrcMkrMove (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcMkrMove
    {
    }
}
