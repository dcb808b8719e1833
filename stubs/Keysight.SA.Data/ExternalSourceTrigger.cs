// Stand-in for the host platform's data model: ExternalSourceTrigger (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// ToPhysics always returns null here, and every static property starts null.
    /// </summary>
    public class ExternalSourceTrigger
    {
        public object ToPhysics() { return default(object); }
        public static global::Keysight.SA.Data.ExternalSourceTrigger AbsoluteTime { get; set; }
        public static global::Keysight.SA.Data.ExternalSourceTrigger Bus { get; set; }
        public static object Digital { get; set; }
        public static global::Keysight.SA.Data.ExternalSourceTrigger DigitalIF { get; set; }
        public static global::Keysight.SA.Data.ExternalSourceTrigger Frequency { get; set; }
        public static object SourceTrigOut2 { get; set; }
        public static object SourceTrigOut3 { get; set; }
        public static object SourceTrigOut4 { get; set; }
    }
}
