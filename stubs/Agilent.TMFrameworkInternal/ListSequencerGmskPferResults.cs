// Stand-in for the host platform's services: ListSequencerGmskPferResults (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class ListSequencerGmskPferResults
    {
        public static object FreqErrLimitResult { get; set; }
        public static object MeasAvgFreqErr { get; set; }
        public static object MeasAvgIQOriginOffset { get; set; }
        public static object MeasAvgPeakPhaseErrVal { get; set; }
        public static object MeasAvgRmsPhaseErrVal { get; set; }
        public static object MeasAvgT0OffsetVal { get; set; }
        public static object MeasDetectedTSC { get; set; }
        public static object MeasMaxFreqErr { get; set; }
        public static object MeasMaxIQOriginOffset { get; set; }
        public static object MeasMaxPeakPhaseErrSymbolPos { get; set; }
        public static object MeasMaxPeakPhaseErrVal { get; set; }
        public static object MeasMaxRmsPhaseErrVal { get; set; }
        public static object MeasMaxT0OffsetVal { get; set; }
        public static object MeasPeakPhaseErrSymbolPos { get; set; }
        public static object PassFail { get; set; }
        public static object PeakPeakPhaseErrLimitResult { get; set; }
        public static object RmsPeakPhaseErrLimitResult { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_PPK4p5 { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_PPK4p5Limit { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_PPKFollowingSlot { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_PPKRestSlots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_PeakPferDbc { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_100slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_10slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_125slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_150slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_175slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_200slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_20slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_35slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_50slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_5slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RMS_75slots { get; set; }
        public static global::Agilent.TMFrameworkInternal.ListSequencerGmskPferResults SequencerResult_RmsPferDbc { get; set; }
    }
}
