// Stand-in for the host platform's VSA engine: VsaLocationType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaLocationType
    {
    }
}
