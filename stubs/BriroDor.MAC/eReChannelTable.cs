// Stand-in for the host platform's measurement engines and signal processing: eReChannelTable (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class eReChannelTable
    {
        public static int PWR_PHASE_I { get; set; }
        public static int PWR_PHASE_Q { get; set; }
    }
}
