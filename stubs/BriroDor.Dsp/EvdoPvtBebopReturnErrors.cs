// Stand-in for the host platform's measurement engines and signal processing: EvdoPvtBebopReturnErrors (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class EvdoPvtBebopReturnErrors
    {
        public static object BURST_SYNC_USE_NORMAL { get; set; }
        public static object NO_BURST_FOUND { get; set; }
        public static object NO_ERROR { get; set; }
        public static object NO_ERROR_1ST_SLOT_ALIGNED { get; set; }
    }
}
