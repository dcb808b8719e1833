// Stand-in for the host platform's graphs and drawing engine: IDataScan (BriroDor.Graph.DrawEngine.Wpf),
// the graph's view of the scans of a spectrogram's data.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public interface IDataScan
    {
        int Scan { get; }
        int ScanId { get; }
        int Scans { get; }
        System.Array DataAtScan(int iScan);
        double DurationScans(int iScan, int nScans);
        int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans);
        int ScanAtId(int iScanId);
        int ScanAtTime(double timeSec);
        int ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear);
        double TimeAtScan(int iScan);
    }
}
