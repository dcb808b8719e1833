// Stand-in for the host platform's services: ParentApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public class ParentApplication
    {
        public static object ApplicationInfo { get; set; }
        public static global::BriroDor.Application.MeasurementBase CurrentMeasurement { get; set; }
        public static object DataDictionary { get; set; }
        public static bool IsSequenceRecalling { get; set; }
        public static bool IsStateRecalling { get; set; }
        public static string Name { get; set; }
        public static event global::System.EventHandler MeasurementSwappedEvent;
        public static event global::System.EventHandler Presetted;
        public static event global::System.EventHandler Presetting;
        public static event global::System.EventHandler StateRecalled;
        public static event global::System.EventHandler StateRecalling;
        public static event global::System.EventHandler StateSaving;
    }
}
