// Stand-in for the host platform's data model: TdEvmMeasResultSerializer (BriroDor.Serialize).
namespace BriroDor.Serialize
{
    public class TdEvmMeasResultSerializer : DataSerializerBase
    {
        public TdEvmMeasResultSerializer(object syncRoot, object exclude, global::Keysight.SA.Data.DataDictionary dataDictionary, object scpiName, string p4) { }
        public TdEvmMeasResultSerializer() { }
    }
}
