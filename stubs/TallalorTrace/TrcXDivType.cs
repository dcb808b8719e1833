// Stand-in for the host platform's VSA engine: TrcXDivType (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcXDivType
    {
        TRC_XGRID_DIV_LIN,
    }
}
