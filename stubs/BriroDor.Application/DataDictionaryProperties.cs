// Stand-in for the host platform's services: DataDictionaryProperties (BriroDor.Application).
// Each key reads as its own name.
namespace BriroDor.Application
{
    /// <summary>
    /// The strings come from nameof, so renaming a member changes the key text it yields along with
    /// it.
    /// </summary>
    public class DataDictionaryProperties
    {
        public static string ActualExtraAcquisitionLength => nameof(ActualExtraAcquisitionLength);
        public static string ActualResultLength => nameof(ActualResultLength);
        public static string ActualSampleInterval => nameof(ActualSampleInterval);
        public static string CumulativeStatsTableResultArray => nameof(CumulativeStatsTableResultArray);
        public static string CurrentStatsTableResultArray => nameof(CurrentStatsTableResultArray);
        public static string DemodPulseFreqPhaseChipMeasWidth => nameof(DemodPulseFreqPhaseChipMeasWidth);
        public static string DemodPulseFreqPhaseMeasEdgeStart => nameof(DemodPulseFreqPhaseMeasEdgeStart);
        public static string DemodPulseFreqPhaseMeasEdgeStop => nameof(DemodPulseFreqPhaseMeasEdgeStop);
        public static string DemodPulseFreqPhaseMeasReference => nameof(DemodPulseFreqPhaseMeasReference);
        public static string DemodPulseFreqPhaseMeasWidth => nameof(DemodPulseFreqPhaseMeasWidth);
        public static string DemodPulseFreqPhaseRegionMeasWidth => nameof(DemodPulseFreqPhaseRegionMeasWidth);
        public static string DemodPulsePulseToPulseAnalOffset => nameof(DemodPulsePulseToPulseAnalOffset);
        public static string DemodPulsePulseToPulseAnalRef => nameof(DemodPulsePulseToPulseAnalRef);
        public static string DemodPulsePulseToPulseAnalWndLen => nameof(DemodPulsePulseToPulseAnalWndLen);
        public static string DemodPulsePulseToPulseSameAsFreqPhaseAnalPart => nameof(DemodPulsePulseToPulseSameAsFreqPhaseAnalPart);
        public static string DemodPulseRippleMeasEdgeStart => nameof(DemodPulseRippleMeasEdgeStart);
        public static string DemodPulseRippleMeasEdgeStop => nameof(DemodPulseRippleMeasEdgeStop);
        public static string DemodPulseRippleMeasReference => nameof(DemodPulseRippleMeasReference);
        public static string DemodPulseRippleMeasWidth => nameof(DemodPulseRippleMeasWidth);
        public static string DemodPulseSelPulsesCount => nameof(DemodPulseSelPulsesCount);
        public static string DemodPulseSelPulsesIncludeExtra => nameof(DemodPulseSelPulsesIncludeExtra);
        public static string DemodPulseSelPulsesPart => nameof(DemodPulseSelPulsesPart);
        public static string DemodPulseSelPulsesStart => nameof(DemodPulseSelPulsesStart);
        public static string DemodPulseSelPulsesUseAll => nameof(DemodPulseSelPulsesUseAll);
        public static string ErrorTraceEnabled => nameof(ErrorTraceEnabled);
        public static string LongPulseTableResultArray => nameof(LongPulseTableResultArray);
        public static string MeasuredTraceEnabled => nameof(MeasuredTraceEnabled);
        public static string ModulationOffset => nameof(ModulationOffset);
        public static string PulseTableResultArray => nameof(PulseTableResultArray);
        public static string ReferenceTraceEnabled => nameof(ReferenceTraceEnabled);
    }
}
