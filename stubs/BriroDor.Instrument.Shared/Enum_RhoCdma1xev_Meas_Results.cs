// Stand-in for the host platform's physics and hardware layer: Enum_RhoCdma1xev_Meas_Results (BriroDor.Instrument.Shared),
// the 1xEV-DO forward link rho results that MEASure/READ/FETCh answer, in the order of the measurement's results list:
// the I/Q trace (0) first, the phase error trace (4) last.
namespace BriroDor.Instrument.Shared
{
    public enum Enum_RhoCdma1xev_Meas_Results
    {
        IqPolarTrace = 0,
        PheError = 4,
    }
}
