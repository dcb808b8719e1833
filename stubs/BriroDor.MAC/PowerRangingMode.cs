// Stand-in for the host platform's measurement engines and signal processing: PowerRangingMode (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum PowerRangingMode
    {
        PeakPower,
        modes_gtoi_minnoise,
        Fixed,
        Auto,
        Peak,
        MAX_AUTO_RF,
        SingleFrame,
        AutoRangeViaGain,
        PeakTOI,
        AutoLevel,
        SingleSegmentMode,
        RangeOnce,
    }
}
