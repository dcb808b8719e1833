// Stand-in for the host platform's data model: DataSourceSoapp (BriroDor.Types).
namespace BriroDor.Types
{
    public class DataSourceSoapp
    {
    }
}
