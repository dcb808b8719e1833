// Stand-in for the host platform's data model: ExtMixIFTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExtMixIFTypeDepInfo
    {
        public ExtMixIFTypeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
