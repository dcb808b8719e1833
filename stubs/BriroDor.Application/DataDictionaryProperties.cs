// Stand-in for the host platform's services: DataDictionaryProperties (BriroDor.Application).
namespace BriroDor.Application
{
    public class DataDictionaryProperties
    {
        public static object ActualExtraAcquisitionLength { get; set; }
        public static object ActualResultLength { get; set; }
        public static object ActualSampleInterval { get; set; }
        public static string CumulativeStatsTableResultArray { get; set; }
        public static string CurrentStatsTableResultArray { get; set; }
        public static object DemodPulseFreqPhaseChipMeasWidth { get; set; }
        public static object DemodPulseFreqPhaseMeasEdgeStart { get; set; }
        public static object DemodPulseFreqPhaseMeasEdgeStop { get; set; }
        public static object DemodPulseFreqPhaseMeasReference { get; set; }
        public static object DemodPulseFreqPhaseMeasWidth { get; set; }
        public static object DemodPulseFreqPhaseRegionMeasWidth { get; set; }
        public static object DemodPulsePulseToPulseAnalOffset { get; set; }
        public static object DemodPulsePulseToPulseAnalRef { get; set; }
        public static object DemodPulsePulseToPulseAnalWndLen { get; set; }
        public static object DemodPulsePulseToPulseSameAsFreqPhaseAnalPart { get; set; }
        public static object DemodPulseRippleMeasEdgeStart { get; set; }
        public static object DemodPulseRippleMeasEdgeStop { get; set; }
        public static object DemodPulseRippleMeasReference { get; set; }
        public static object DemodPulseRippleMeasWidth { get; set; }
        public static object DemodPulseSelPulsesCount { get; set; }
        public static object DemodPulseSelPulsesIncludeExtra { get; set; }
        public static object DemodPulseSelPulsesPart { get; set; }
        public static object DemodPulseSelPulsesStart { get; set; }
        public static object DemodPulseSelPulsesUseAll { get; set; }
        public static string ErrorTraceEnabled { get; set; }
        public static string LongPulseTableResultArray { get; set; }
        public static string MeasuredTraceEnabled { get; set; }
        public static object ModulationOffset { get; set; }
        public static string PulseTableResultArray { get; set; }
        public static string ReferenceTraceEnabled { get; set; }
    }
}
