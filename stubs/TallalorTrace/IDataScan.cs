// Stand-in for the host platform's VSA engine: IDataScan (TallalorTrace).
namespace TallalorTrace
{
    public interface IDataScan
    {
        int ScanId { get; }
        int Scans { get; }
        int Scan { get; }
        int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans);
        int ScanAtTime(double timeSec);
        int ScanAtId(int iScanId);
        int ScanAtTimeNear(double timeSec, int scanFirst, int scanLast, int scanNear);
        System.Array DataAtScan(int iScan);
        double TimeAtScan(int iScan);
    }

    // The accessor forms of IDataScan's indexed properties.
    public static class IDataScanExtensions
    {
        public static double get_TimeAtScan(this IDataScan scan, int iScan) { return scan.TimeAtScan(iScan); }
        public static object get_DataAtScan(this IDataScan scan, int iScan) { return scan.DataAtScan(iScan); }
        public static int get_ScanAtTimeNear(this IDataScan scan, double timeSec, int scanFirst, int scanLast, int scanNear) { return scan.ScanAtTimeNear(timeSec, scanFirst, scanLast, scanNear); }
        public static int get_ScanAtId(this IDataScan scan, int iScanId) { return scan.ScanAtId(iScanId); }
        public static int get_ScanAtTime(this IDataScan scan, double timeSec) { return scan.ScanAtTime(timeSec); }
    }
}
