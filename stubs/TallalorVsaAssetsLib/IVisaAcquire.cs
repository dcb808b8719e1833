// Stand-in for the host platform's VSA engine: IVisaAcquire (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IVisaAcquire
    {
        object AcquireState { get; set; }
        object MasterRoleForInstrument { get; set; }
        void AcquireHw();
    }
}
