// Stand-in for the host platform's VSA engine: TrcMkrShape (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcMkrShape
    {
    }
}
