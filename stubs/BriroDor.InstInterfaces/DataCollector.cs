// Stand-in for the host platform's data model: DataCollector (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class DataCollector
    {
    }
}
