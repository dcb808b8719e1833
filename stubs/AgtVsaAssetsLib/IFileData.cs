// Stand-in for the host platform's VSA engine: IFileData (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IFileData
    {
    }
}
