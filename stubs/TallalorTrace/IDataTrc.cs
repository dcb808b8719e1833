// Stand-in for the host platform's VSA engine: IDataTrc (TallalorTrace).
namespace TallalorTrace
{
    public interface IDataTrc
    {
    }
}
