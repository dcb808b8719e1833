// Stand-in for the host platform's data model: DataSerializers (Keysight.SA.Data), the serialisers
// registered for each kind of data container.
using System.Collections.Generic;
using BriroDor.Serialize;

namespace Keysight.SA.Data
{
    public class DataSerializers
    {
        private static readonly Dictionary<DataContainerType, object> _serializers = new Dictionary<DataContainerType, object>();

        public static void Add(DataContainerType type, object serializer) { lock (_serializers) _serializers[type] = serializer; }
        public static bool Contains(DataContainerType type) { lock (_serializers) return _serializers.ContainsKey(type); }
        public static object Get(DataContainerType type) { lock (_serializers) return _serializers.TryGetValue(type, out var s) ? s : null; }
    }
}
