// Stand-in for the host platform's data model: ExtMixIFTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExtMixIFTypeDepInfo
    {
        public ExtMixIFTypeDepInfo(global::BriroDor.Application._dataDictionary p0) { }
    }
}
