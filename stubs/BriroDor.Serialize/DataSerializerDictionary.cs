// Stand-in for the host platform's data model: DataSerializerDictionary (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class DataSerializerDictionary
    {
    }
}
