// Stand-in for the host platform's data model: PeakSearchType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PeakSearchType
    {
        ALL_NEXT_THRESHOLD,
        AllPeaks,
        MIN,
        Minimum,
        NEXT_EXCURSION,
        NEXT_LEFT,
        NEXT_PEAK,
        NEXT_PEAK_ALL,
        NEXT_RIGHT,
        NEXT_THRESHOLD,
        NORMAL,
        NextLeft,
        PEAK_ALL,
        PK_TO_PK,
        Peak,
        PeakLeftDown,
        PeakRightDown,
        PeakToPeak,
        PlusNext,
    }
}
