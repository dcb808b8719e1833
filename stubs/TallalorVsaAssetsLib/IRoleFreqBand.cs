// Stand-in for the host platform's VSA engine: IRoleFreqBand (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IRoleFreqBand
    {
        int FreqBand { get; set; }
    }
}
