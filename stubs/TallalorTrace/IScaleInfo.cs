// Stand-in for the host platform's VSA engine: IScaleInfo (TallalorTrace).
namespace TallalorTrace
{
    public interface IScaleInfo
    {
        double XFirst { get; }
        int Count { get; }
        int AvgCount { get; }
        int DataOffset { get; }
        int CoordOffset { get; }
        int ScanBottom { get; }
        string YScalarUnit { get; }
        bool IsMap { get; }
        bool IsDualY { get; }
        int CoordTruncate { get; }
        bool IsYWatts { get; }
        double XDelta { get; }
        string YPeakUnit { get; }
        int ScanCount { get; }
    }
}
