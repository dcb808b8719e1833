// Stand-in for the host platform's services: FftIfGainUI (BriroDor.GPSA), the FFT IF gain choices. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum FftIfGainUI
    {
        Auto,
        Autorange,
        ForceHigh,
        ForceLow,
        High,
        HighGain,
        Low,
    }
}
