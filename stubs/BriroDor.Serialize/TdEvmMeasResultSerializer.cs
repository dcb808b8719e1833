// Stand-in for the host platform's data model: TdEvmMeasResultSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class TdEvmMeasResultSerializer : DataSerializerBase
    {
        public TdEvmMeasResultSerializer(object p0, object p1, global::Keysight.SA.Data.DataDictionary p2, object p3, string p4) { }
        public TdEvmMeasResultSerializer() { }
    }
}
