// Stand-in for the host platform's data model: DataSerializerDictionary (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class DataSerializerDictionary
    {
        public System.Collections.Generic.IEnumerable<object> Values { get; set; }
    }
}
