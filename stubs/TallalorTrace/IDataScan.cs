// Stand-in for the host platform's VSA engine: IDataScan (TallalorTrace).
namespace TallalorTrace
{
    public interface IDataScan
    {
    }
}
