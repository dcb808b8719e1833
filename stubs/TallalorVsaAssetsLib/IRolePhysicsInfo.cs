// Stand-in for the host platform's VSA engine: IRolePhysicsInfo (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRolePhysicsInfo
    {
    }
}
