// Stand-in for the host platform's VSA engine: TrcYDivType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcYDivType
    {
        TRC_YDIV_TRC,
    }
}
