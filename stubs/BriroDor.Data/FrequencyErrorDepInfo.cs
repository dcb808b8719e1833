// Stand-in for the host platform's data model: FrequencyErrorDepInfo (BriroDor.Data), the dependency that follows the frequency error setting.
namespace BriroDor.Data
{
    public class FrequencyErrorDepInfo : global::Common.DR.DependencyInfo
    {
        public FrequencyErrorDepInfo(global::BriroDor.InstInterfaces.IDataDictionary data) { Data = data; }
        public global::BriroDor.InstInterfaces.IDataDictionary Data { get; }
    }
}
