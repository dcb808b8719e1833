// Stand-in for the host platform's VSA engine: IRolePhysicsInfo (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRolePhysicsInfo
    {
        string DataLocation { get; set; }
        TallalorVsaAssetsLib.VsaLocationType DataLocationType { get; set; }
        TallalorVsaAssetsLib.VsaSimulationType DataSimulationType { get; set; }
        TallalorVsaAssetsLib.VsaExtRefType ExtRefSource { get; set; }
        TallalorVsaAssetsLib.VsaInputType InputSource { get; set; }
        void BBIQChannelConfig(bool p0);
    }
}
