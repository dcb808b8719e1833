// Stand-in for the host platform's VSA engine: TrcRefreshType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcRefreshType
    {
    }
}
