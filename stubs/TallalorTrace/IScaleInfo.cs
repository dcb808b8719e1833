// Stand-in for the host platform's VSA engine: IScaleInfo (TallalorTrace).
namespace TallalorTrace
{
    public interface IScaleInfo
    {
    }
}
