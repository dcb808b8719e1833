// Stand-in for the host platform's VSA engine: TrcXCoord (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcXCoord
    {
    }
}
