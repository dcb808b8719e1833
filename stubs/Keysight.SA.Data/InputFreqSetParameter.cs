// Stand-in for the host platform's data model: InputFreqSetParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InputFreqSetParameter : FrequencyParameter
    {
        public static global::Keysight.SA.Data.IFrequencyParameter CreateInputFreqSetParameter(string p0, string p1, object p2, string p3) { return default(global::Keysight.SA.Data.IFrequencyParameter); }
        public static global::Keysight.SA.Data.InputFreqSetParameter CreateInputFreqSetParameter(string p0, string p1, global::BriroDor.InstInterfaces.IDataDictionary p2, object p3, string p4) { return default(global::Keysight.SA.Data.InputFreqSetParameter); }
        public void CreateScpi(global::Keysight.SA.AppCommon.ScpiExtender p0) { }
        public global::Keysight.SA.Data.IFrequencyParameter GetFreqParm(object p0) { return default(global::Keysight.SA.Data.IFrequencyParameter); }
        public global::Keysight.SA.Data.IFrequencyParameter GetParameter(global::BriroDor.Types.SignalInput p0) { return default(global::Keysight.SA.Data.IFrequencyParameter); }
        public double GetPlatformMaxFrequency(object p0, global::BriroDor.Utils.ActiveIFDatabase p1) { return default(double); }
        public double GetPlatformMinFrequency(object p0, global::BriroDor.Utils.ActiveIFDatabase p1) { return default(double); }
        public static double LookupPlatformAbsMaxFrequency(global::BriroDor.InstInterfaces.IDataDictionary p0) { return default(double); }
        public static double LookupPlatformAbsMinFrequency(global::BriroDor.InstInterfaces.IDataDictionary p0) { return default(double); }
        public static double LookupPlatformMaxFrequency(global::BriroDor.InstInterfaces.IDataDictionary p0) { return default(double); }
        public static double LookupPlatformMaxFrequency(global::BriroDor.Types.SignalInput p0, object p1) { return default(double); }
        public static double LookupPlatformMinFrequency(global::BriroDor.InstInterfaces.IDataDictionary p0) { return default(double); }
        public static double LookupPlatformMinFrequency(global::BriroDor.Types.SignalInput p0, object p1) { return default(double); }
        public void Refresh() { }
        public object SelectedKey { get; set; }
        public object GetFreqItemInfo(object p0) { return default(object); }
    }
}
