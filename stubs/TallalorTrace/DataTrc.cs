// Stand-in for the host platform's VSA engine: DataTrc (TallalorTrace).
namespace TallalorTrace
{
    public interface DataTrc : IDataTrc
    {
    }
}
