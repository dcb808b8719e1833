// Stand-in for the host platform's physics and hardware layer: OffsetFrequency (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class OffsetFrequency
    {
        public static int BFT200 { get; set; }
        public static int BFT400 { get; set; }
    }
}
