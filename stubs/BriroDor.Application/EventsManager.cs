// Stand-in for the host platform's services: EventsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class EventsManager
    {
        public static void Add(global::Keysight.SA.Data.IEnumParameter a0, global::System.EventHandler a1) { }
        public static void Add(global::BriroDor.MAC.MonitorSpectrumIFMode a0, global::System.EventHandler a1, string a2) { }
        public static void Add(global::BriroDor.MAC.FreqScan a0, object a1, string a2) { }
        public static void Add(global::BriroDor.MAC.DisturbanceAnalyzer a0, global::System.EventHandler a1, string a2) { }
        public static void Add(global::BriroDor.PlatformDatabase.MAMEngine a0, object a1, string a2) { }
        public static void Add(global::BriroDor.Application.ParentApplication a0, global::System.EventHandler a1, string a2) { }
        public static void Remove(global::Keysight.SA.Data.IEnumParameter a0, global::System.EventHandler a1, string a2) { }
        public static void Remove(global::Keysight.SA.Data.IFrequencyParameter a0, global::System.EventHandler a1, string a2) { }
    }
}
