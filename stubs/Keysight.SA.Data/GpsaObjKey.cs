// Stand-in for the host platform's data model: GpsaObjKey (Keysight.SA.Data), the keys of the shared frequency and
// input settings.
namespace Keysight.SA.Data
{
    public class GpsaObjKey
    {
        public const string CenterFreqStepString = "Center Frequency Step";
        public static string CenterFrequencyString { get; set; }
        public static string CenterFrequencyUiString { get; set; }
        public static string FrequencyOffsetString { get; set; }
        public static string InputPort { get; set; }
        public static string SpanString { get; set; }
        public static string StartFreqString { get; set; }
        public static string StopFreqString { get; set; }
        // The keys of the settings in the data dictionaries.
        static GpsaObjKey()
        {
            CenterFrequencyString = "Center Frequency";
            CenterFrequencyUiString = "Center Frequency UI";
            FrequencyOffsetString = "Frequency Offset";
            InputPort = "Input Port";
            SpanString = "Span";
            StartFreqString = "Start Frequency";
            StopFreqString = "Stop Frequency";
        }
    }
}
