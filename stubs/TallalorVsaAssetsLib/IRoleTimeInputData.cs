// Stand-in for the host platform's VSA engine: IRoleTimeInputData (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRoleTimeInputData
    {
        void MeasStop();
    }
}
