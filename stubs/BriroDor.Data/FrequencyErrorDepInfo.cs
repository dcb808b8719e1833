// Stand-in for the host platform's data model: FrequencyErrorDepInfo (BriroDor.Data).
namespace BriroDor.Data
{
    public class FrequencyErrorDepInfo
    {
        public FrequencyErrorDepInfo(global::BriroDor.Application._dataDictionary p0) { }
        public FrequencyErrorDepInfo() { }
    }
}
