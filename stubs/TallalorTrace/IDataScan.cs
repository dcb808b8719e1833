// Stand-in for the host platform's VSA engine: IDataScan (TallalorTrace).
namespace TallalorTrace
{
    public interface IDataScan
    {
        int ScanId { get; }
        int Scans { get; }
        int Scan { get; }
        int ScanAtDuration(ref double dDuration, int iScan, int nMaxScans);
    }
}
