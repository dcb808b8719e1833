// Stand-in for the host platform's physics and hardware layer: Enum_RhoCdma1xev_Meas_Results (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class Enum_RhoCdma1xev_Meas_Results
    {
        public static int IqPolarTrace { get; set; }
        public static int PheError { get; set; }
    }
}
