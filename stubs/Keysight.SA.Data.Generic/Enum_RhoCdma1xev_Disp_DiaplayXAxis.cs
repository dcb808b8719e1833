// Stand-in for the host platform's data model: Enum_RhoCdma1xev_Disp_DiaplayXAxis (Keysight.SA.Data.Generic).
namespace Keysight.SA.Data.Generic
{
    public class Enum_RhoCdma1xev_Disp_DiaplayXAxis
    {
    }
}
