// Stand-in for the host platform's data model: TriggerSourceSetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TriggerSourceSetParameter
    {
        public void CreateScpi(object p0) { }
        public static global::Keysight.SA.Data.TriggerSourceSetParameter CreateTriggerSourceSetParameter(string p0, string p1, global::BriroDor.InstInterfaces.IDataDictionary p2) { return default(global::Keysight.SA.Data.TriggerSourceSetParameter); }
        public object[] GetKeys() { return default(object[]); }
        public object GetParameter(object p0) { return default(object); }
        public global::Keysight.SA.Data.IEnumParameter<global::BriroDor.Types.TriggerSource> GetTrigSrcParm(object p0) { return default(global::Keysight.SA.Data.IEnumParameter<global::BriroDor.Types.TriggerSource>); }
        public object DataElement { get; set; }
        public global::BriroDor.Types.TriggerSource DefaultValue { get; set; }
        public string Key { get; set; }
        public object Members { get; set; }
        public global::BriroDor.Types.TriggerSource PreviousValue { get; set; }
        public bool SelectedKeyChangeInProcess { get; set; }
        public global::BriroDor.Types.TriggerSource Value { get; set; }
    }
}
