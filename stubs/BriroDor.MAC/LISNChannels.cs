// Stand-in for the host platform's measurement engines and signal processing: LISNChannels (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LISNChannels
    {
        public static int PhaseL1 { get; set; }
        public static int PhaseL2 { get; set; }
        public static int PhaseL3 { get; set; }
        public static int PhaseN { get; set; }
    }
}
