// Stand-in for the host platform's services: Enum_RhoCdma1xev_Meas_Mode (BriroDor.Framework.Internal).
namespace BriroDor.Framework.Internal
{
    public enum Enum_RhoCdma1xev_Meas_Mode
    {
        MODE_AVERAGING,
        MODE_SET_START,
    }
}
