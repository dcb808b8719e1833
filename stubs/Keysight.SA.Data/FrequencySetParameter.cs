// Stand-in for the host platform's data model: FrequencySetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FrequencySetParameter
    {
        public global::Keysight.SA.Data.SetItemInfo<global::Keysight.SA.Data.IFrequencyParameter> GetFreqItemInfo(object p0) { return default(global::Keysight.SA.Data.SetItemInfo<global::Keysight.SA.Data.IFrequencyParameter>); }
        public global::Keysight.SA.Data.IFrequencyParameter GetFreqParm(object p0) { return default(global::Keysight.SA.Data.IFrequencyParameter); }
        public object[] GetKeys() { return default(object[]); }
        public double GetPlatformMaxFrequency(object p0, global::BriroDor.Utils.ActiveIFDatabase p1) { return default(double); }
        public global::System.Collections.Hashtable GetPlatformMinFrequency(object p0, global::BriroDor.Utils.ActiveIFDatabase p1) { return default(global::System.Collections.Hashtable); }
        public void Preset() { }
        public void Refresh() { }
        public object SelectedKey { get; set; }
    }
}
