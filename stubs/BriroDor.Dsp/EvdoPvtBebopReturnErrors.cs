// Stand-in for the host platform's measurement engines and signal processing: EvdoPvtBebopReturnErrors (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum EvdoPvtBebopReturnErrors
    {
        BURST_SYNC_USE_NORMAL,
        NO_BURST_FOUND,
        NO_ERROR,
        NO_ERROR_1ST_SLOT_ALIGNED,
    }
}
