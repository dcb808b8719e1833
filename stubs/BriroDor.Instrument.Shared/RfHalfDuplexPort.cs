// Stand-in for the host platform's physics and hardware layer: RfHalfDuplexPort (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum RfHalfDuplexPort
    {
        DUT1,
        DUT2,
    }
}
