// Stand-in for the host platform's services: PdwSerializer (BriroDor.GPSA), the data serializer of pulse descriptor words.
namespace BriroDor.GPSA
{
    public class PdwSerializer : global::BriroDor.Serialize.IDataSerializer
    {
        public PdwSerializer(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
        public PdwSerializer() { }
        public event global::BriroDor.Serialize.DataSerializerEvent Importing;
        public event global::BriroDor.Serialize.DataSerializerEvent Imported;
    }
}
