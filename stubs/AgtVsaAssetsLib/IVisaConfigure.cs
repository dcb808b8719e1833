// Stand-in for the host platform's VSA engine: IVisaConfigure (AgtVsaAssetsLib), the second name of TallalorVsaAssetsLib.IVisaConfigure.
namespace AgtVsaAssetsLib
{
    public interface IVisaConfigure : TallalorVsaAssetsLib.IVisaConfigure
    {
    }
}
