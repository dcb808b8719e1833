// Stand-in for the host platform's VSA engine: IScale (TallalorTrace).
namespace TallalorTrace
{
    public interface IScale
    {
    }
}
