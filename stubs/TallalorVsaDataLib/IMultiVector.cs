// Stand-in for the host platform's VSA engine: IMultiVector (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public interface IMultiVector
    {
        int AllocBytes { get; set; }
        int AllocScans { get; set; }
        int Scan { get; set; }
        int Scans { get; set; }
        void PushScan();
        float[] get_DataAtScan(int scan);
    }
}
