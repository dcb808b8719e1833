// Stand-in for the host platform's services: _dataDictionary (BriroDor.Application).
namespace BriroDor.Application
{
    public class _dataDictionary
    {
        public static void Add(string a0, global::System.EventHandler a1) { }
        public static void Add(string a0, global::BriroDor.Graph.MeasEnumSupportTable<global::BriroDor.Types.AnalogOutMode> a1) { }
        public static void Add(string a0, global::Keysight.SA.Data.IBooleanParameter a1) { }
        public static void Add(string a0, global::Keysight.SA.Data.ImmediateAction a1) { }
        public static void Add(string a0, global::System.Collections.Generic.Dictionary<string, double> a1) { }
        public static bool Contains(string a0) => default;
        public static bool ContainsKey(string a0) => default;
        public static object SafeGet(string a0) => default;
        public static T SafeGet<T>(string a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.MeasTime a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.EmcStandard a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.BargraphDetector a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.CurrDetectorPower a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.MaxDetectorPowerFreq a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.MaxDetectorPower a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.AutoRangeAttenProtection a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.AutoPreamp a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.AutoRange a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.EmcStandardMonitor a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.BargraphDetectorMapping a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.BargraphUpdate a0) => default;
        public static T SafeGet<T>(global::BriroDor.Names.BargraphState a0) => default;
        public static T SafeGetIfExists<T>(string a0) => default;
        public static T SafeGetValue<T>(string a0) => default;
        public static object Parent { get; set; }
        public static event global::System.EventHandler Presetted;
        public static event global::System.EventHandler Presetting;
    }
}
