// Stand-in for the host platform's VSA engine: VsaDataRegStep (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public class VsaDataRegStep
    {
        public int Count { get; set; }
    }
}
