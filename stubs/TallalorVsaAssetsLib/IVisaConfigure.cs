// Stand-in for the host platform's VSA engine: IVisaConfigure (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IVisaConfigure
    {
    }
}
