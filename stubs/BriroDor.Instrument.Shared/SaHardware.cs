// Stand-in for the host platform's physics and hardware layer: SaHardware (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class SaHardware
    {
        public static double HwLimitMinInputFrequency { get; set; }
    }
}
