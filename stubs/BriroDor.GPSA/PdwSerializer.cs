// Stand-in for the host platform's services: PdwSerializer (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class PdwSerializer
    {
        public PdwSerializer(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public PdwSerializer() { }
    }
}
