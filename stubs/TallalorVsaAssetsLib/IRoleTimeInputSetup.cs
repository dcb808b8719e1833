// Stand-in for the host platform's VSA engine: IRoleTimeInputSetup (TallalorVsaAssetsLib), the second name of AgtVsaAssetsLib.IRoleTimeInputSetup.
namespace TallalorVsaAssetsLib
{
    public interface IRoleTimeInputSetup : AgtVsaAssetsLib.IRoleTimeInputSetup
    {
    }
}
