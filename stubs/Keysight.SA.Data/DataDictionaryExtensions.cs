// Stand-in for the host platform's data model: DataDictionaryExtensions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataDictionaryExtensions
    {
    }
}
