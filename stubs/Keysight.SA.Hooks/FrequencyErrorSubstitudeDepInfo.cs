// Stand-in for the host platform's services: FrequencyErrorSubstitudeDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class FrequencyErrorSubstitudeDepInfo : global::Common.DR.DependencyInfo
    {
        public FrequencyErrorSubstitudeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public FrequencyErrorSubstitudeDepInfo() { }
    }
}
