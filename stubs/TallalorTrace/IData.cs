// Stand-in for the host platform's VSA engine: IData (TallalorTrace).
namespace TallalorTrace
{
    public interface IData
    {
    }
}
