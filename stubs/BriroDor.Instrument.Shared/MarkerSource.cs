// Stand-in for the host platform's physics and hardware layer: MarkerSource (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum MarkerSource
    {
        Meas_EX_Ch_Def,
        Meas_Mag_Error,
        Meas_Max_EVM,
        Meas_Max_Mag_Error,
        Meas_Max_Phase_Error,
        Meas_Min_EVM,
        Meas_Min_Mag_Error,
        Meas_Min_Phase_Error,
        Meas_Phase_Error,
        Meas_derot_QPSK_Symbold,
        Meas_result,
    }
}
