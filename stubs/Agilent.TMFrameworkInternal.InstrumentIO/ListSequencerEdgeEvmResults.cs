// Stand-in for the host platform's services: ListSequencerEdgeEvmResults (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class ListSequencerEdgeEvmResults
    {
        public static object EvmLimitResult { get; set; }
        public static object FreqErrLimitResult { get; set; }
        public static object IQOriginOffsetLimitResult { get; set; }
        public static object MeasAmplitudeDroopError { get; set; }
        public static object MeasAvgFreqErrVal { get; set; }
        public static object MeasAvgMagErrVal { get; set; }
        public static object MeasAvgPhaseErrVal { get; set; }
        public static object MeasAvgPkEvmVal { get; set; }
        public static object MeasAvgRmsEvmVal { get; set; }
        public static object MeasDetectedModScheme { get; set; }
        public static object MeasDetectedTSC { get; set; }
        public static object MeasIQOriginOffsetVal { get; set; }
        public static object MeasMaxFreqErrVal { get; set; }
        public static object MeasMaxMagErrVal { get; set; }
        public static object MeasMaxPhaseErrVal { get; set; }
        public static object MeasMaxPkEvmVal { get; set; }
        public static object MeasMaxRmsEvmVal { get; set; }
        public static object MeasPeakEvmSymbolPos { get; set; }
        public static object MeasT0Offset { get; set; }
        public static object MeasTimingOffset { get; set; }
        public static object Measured95PercentileEvmVal { get; set; }
        public static object PassFail { get; set; }
        public static object PkEvmLimitResult { get; set; }
        public static object RmsEvmLimitResult { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_FreqError { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_IQImage { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_IQOriginOffset { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_MagError { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_Peak { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakEvmLimitMargin { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakEvmLimitMarginSlotNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakEvmLimitMarginSymbolNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakGmsk { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakGmskSlotNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakGmskSymbolNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakMevm { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakMevmSlotNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakMevmSymbolNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakPsk8 { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakPsk8SlotNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakPsk8SymbolNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakSlotNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PeakSymbolNumber { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_PhaseError { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_Rms { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_RmsGmsk { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_RmsMevm { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_RmsPsk8 { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_Symbols { get; set; }
        public static global::Agilent.TMFrameworkInternal.InstrumentIO.ListSequencerEdgeEvmResults SequencerResult_Time { get; set; }
    }
}
