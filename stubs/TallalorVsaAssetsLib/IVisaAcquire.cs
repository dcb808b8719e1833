// Stand-in for the host platform's VSA engine: IVisaAcquire (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IVisaAcquire
    {
    }
}
