// Stand-in for the host platform's measurement engines and signal processing: PowerRangingMode (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum PowerRangingMode
    {
        PeakTOI,
        AutoRangeViaGain,
        Auto,
        PeakPower,
        modes_gtoi_minnoise,
        Peak,
        Fixed,
        MAX_AUTO_RF,
        AutoLevel,
        SingleFrame,
        SingleSegmentMode,
        RangeOnce,
    }
}
