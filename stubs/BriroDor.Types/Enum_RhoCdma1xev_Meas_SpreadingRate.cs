// Stand-in for the host platform's data model: Enum_RhoCdma1xev_Meas_SpreadingRate (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Enum_RhoCdma1xev_Meas_SpreadingRate
    {
        SpreadingRate1NR,
        SpreadingRate3,
        SpreadingRate1,
    }
}
