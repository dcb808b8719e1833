// Stand-in for the host platform's physics and hardware layer: RfHalfDuplexPort (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class RfHalfDuplexPort
    {
        public static global::BriroDor.Instrument.Shared.RfHalfDuplexPort DUT1 { get; set; }
        public static global::BriroDor.Instrument.Shared.RfHalfDuplexPort DUT2 { get; set; }
    }
}
