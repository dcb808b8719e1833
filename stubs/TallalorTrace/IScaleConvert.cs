// Stand-in for the host platform's VSA engine: IScaleConvert (TallalorTrace).
namespace TallalorTrace
{
    public interface IScaleConvert
    {
    }
}
