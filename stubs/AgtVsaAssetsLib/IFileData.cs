// Stand-in for the host platform's VSA engine: IFileData (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IFileData
    {
        string AppVersion { get; set; }
        Keysight.SA.Data.VsaFileCanDo CanDo { get; set; }
        bool Header { get; set; }
        bool IsMyFile(string p0);
        object Read(string p0);
        void Write(string p0, TallalorVsaDataLib.IDataVector p1, TallalorVsaDataLib.VsaState p2);
    }
}
