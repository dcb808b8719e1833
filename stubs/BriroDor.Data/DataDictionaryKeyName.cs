// Stand-in for the host platform's data model: DataDictionaryKeyName (BriroDor.Data).
namespace BriroDor.Data
{
    public class DataDictionaryKeyName
    {
    }
}
