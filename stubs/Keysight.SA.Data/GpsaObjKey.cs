// Stand-in for the host platform's data model: GpsaObjKey (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GpsaObjKey
    {
        public const string CenterFreqStepString = "CenterFreqStepString";
        public static string CenterFrequencyString { get; set; }
        public static string CenterFrequencyUiString { get; set; }
        public static string FrequencyOffsetString { get; set; }
        public static string InputPort { get; set; }
        public static string SpanString { get; set; }
        public static string StartFreqString { get; set; }
        public static string StopFreqString { get; set; }
    }
}
