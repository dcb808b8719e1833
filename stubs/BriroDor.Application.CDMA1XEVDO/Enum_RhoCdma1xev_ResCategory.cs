// Stand-in for the host platform's services: Enum_RhoCdma1xev_ResCategory (BriroDor.Application.CDMA1XEVDO), the result categories of the rho measurement queries.
// FinishableWithReadQuery is the highest result number a READ/FETCh query answers (results 0 to 11).
namespace BriroDor.Application.CDMA1XEVDO
{
    public enum Enum_RhoCdma1xev_ResCategory
    {
        FinishableWithReadQuery = 11,
    }
}
