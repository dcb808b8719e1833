// Stand-in for the host platform's VSA engine: IPlayPosition (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IPlayPosition
    {
    }
}
