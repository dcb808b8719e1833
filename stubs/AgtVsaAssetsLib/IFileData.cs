// Stand-in for the host platform's VSA engine: IFileData (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IFileData
    {
        string AppVersion { get; set; }
        Keysight.SA.Data.VsaFileCanDo CanDo { get; set; }
        bool Header { get; set; }
        bool IsMyFile(string fileName);
        object Read(string fileName);
        void Write(string fileName, TallalorVsaDataLib.IDataVector data, TallalorVsaDataLib.VsaState state);
    }
}
