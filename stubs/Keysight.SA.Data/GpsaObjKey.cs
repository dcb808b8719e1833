// Stand-in for the host platform's data model: GpsaObjKey (Keysight.SA.Data), the data dictionary keys of the swept
// analyzer's frequency and input settings, as the project's factories create them.
namespace Keysight.SA.Data
{
    public class GpsaObjKey
    {
        public const string CenterFreqStepString = "Center Frequency Step";
        public static string CenterFrequencyString { get; set; } = "Center Frequency";
        public static string CenterFrequencyUiString { get; set; } = "Center Frequency UI";
        public static string FrequencyOffsetString { get; set; } = "Frequency Offset";
        public static string InputPort { get; set; } = "Input Port";
        public static string SpanString { get; set; } = "Span";
        public static string StartFreqString { get; set; } = "Start Frequency";
        public static string StopFreqString { get; set; } = "Stop Frequency";
    }
}
