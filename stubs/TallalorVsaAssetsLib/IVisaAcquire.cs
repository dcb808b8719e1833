// Stand-in for the host platform's VSA engine: IVisaAcquire (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IVisaAcquire
    {
        TallalorVsaAssetsLib.VsaAcquireStateType AcquireState { get; set; }
        object MasterRoleForInstrument { get; set; }
        void AcquireHw();
    }
}
