// Stand-in for the host platform's measurement engines and signal processing: Enum_RhoCdma1xev_Meas_SubType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum Enum_RhoCdma1xev_Meas_SubType
    {
        Reverse32,
        Reverse64,
    }
}
