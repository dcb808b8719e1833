// Stand-in for the host platform's services: Enum_RhoCdma1xev_ResCategory (BriroDor.Application.CDMA1XEVDO).
namespace BriroDor.Application.CDMA1XEVDO
{
    public class Enum_RhoCdma1xev_ResCategory
    {
    }
}
