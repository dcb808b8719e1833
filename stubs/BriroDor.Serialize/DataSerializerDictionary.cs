// Stand-in for the host platform's data model: DataSerializerDictionary (BriroDor.Serialize), a measurement's
// import/export serializers by the kind of data they handle.
using System.Collections.Generic;

namespace BriroDor.Serialize
{
    public class DataSerializerDictionary : Dictionary<DataContainerType, IDataSerializer>
    {
        public bool Contains(DataContainerType type) => ContainsKey(type);
    }
}
