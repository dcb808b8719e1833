// Stand-in for the host platform's data model: DataDictionary (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataDictionary
    {
    }
}
