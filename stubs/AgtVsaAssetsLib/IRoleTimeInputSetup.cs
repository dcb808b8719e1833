// Stand-in for the host platform's VSA engine: IRoleTimeInputSetup (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public interface IRoleTimeInputSetup
    {
    }
}
