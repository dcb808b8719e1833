// Stand-in for the host platform's VSA engine: TrcYCoord (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcYCoord
    {
    }
}
