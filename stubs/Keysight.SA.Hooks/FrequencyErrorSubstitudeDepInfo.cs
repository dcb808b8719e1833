// Stand-in for the host platform's services: FrequencyErrorSubstitudeDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class FrequencyErrorSubstitudeDepInfo
    {
        public FrequencyErrorSubstitudeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public FrequencyErrorSubstitudeDepInfo() { }
    }
}
