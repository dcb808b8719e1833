// Stand-in for the host platform's VSA engine: ScaleInfo (TallalorTrace).
namespace TallalorTrace
{
    public interface ScaleInfo : IScaleInfo
    {
    }
}
