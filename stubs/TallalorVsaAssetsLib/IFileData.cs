// Stand-in for the host platform's VSA engine: IFileData (TallalorVsaAssetsLib), the second name of AgtVsaAssetsLib.IFileData.
namespace TallalorVsaAssetsLib
{
    public interface IFileData : AgtVsaAssetsLib.IFileData
    {
    }
}
