// Stand-in for the host platform's VSA engine: IExtRef (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public interface IExtRef
    {
        double ExtRefFreq { get; set; }
    }
}
