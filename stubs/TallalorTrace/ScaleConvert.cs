// Stand-in for the host platform's VSA engine: ScaleConvert (TallalorTrace).
namespace TallalorTrace
{
    public interface ScaleConvert : IScaleConvert
    {
    }
}
