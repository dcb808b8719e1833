// Stand-in for the host platform's VSA engine: IPlayConfigure (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IPlayConfigure
    {
        string FileName { get; set; }
    }
}
