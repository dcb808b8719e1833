// Stand-in for the host platform's services: EventsManager (BriroDor.Application).
namespace BriroDor.Application
{
    /// <summary>
    /// Every Add and Remove here has an empty body, so no handler is ever attached or detached.
    /// </summary>
    public class EventsManager
    {
        public static void Add(global::Keysight.SA.Data.IEnumParameter source, global::System.EventHandler handler) { }
        public static void Add(global::BriroDor.MAC.MonitorSpectrumIFMode source, global::System.EventHandler handler, string eventName) { }
        public static void Add(global::BriroDor.MAC.FreqScan source, object handler, string eventName) { }
        public static void Add(global::BriroDor.MAC.DisturbanceAnalyzer source, global::System.EventHandler handler, string eventName) { }
        public static void Add(global::BriroDor.PlatformDatabase.MAMEngine source, object handler, string eventName) { }
        public static void Add(global::BriroDor.Application.ParentApplication source, global::System.EventHandler handler, string eventName) { }
        public static void Remove(global::Keysight.SA.Data.IEnumParameter source, global::System.EventHandler handler, string eventName) { }
        public static void Remove(global::Keysight.SA.Data.IFrequencyParameter source, global::System.EventHandler handler, string eventName) { }
    }
}
