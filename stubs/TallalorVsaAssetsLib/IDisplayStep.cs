// Stand-in for the host platform's VSA engine: IDisplayStep (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IDisplayStep
    {
    }
}
