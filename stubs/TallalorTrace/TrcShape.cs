// Stand-in for the host platform's VSA engine: TrcShape (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcShape
    {
    }
}
