// Stand-in for the host platform's VSA engine: IFileRecord (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IFileRecord
    {
    }
}
