// Stand-in for the host platform's measurement engines and signal processing: EvmMimoFetchContents (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class EvmMimoFetchContents
    {
        public static object ActualDataratFetch { get; set; }
        public static object BurstInfoFetch { get; set; }
        public static object ChanMatrix { get; set; }
        public static object Climits { get; set; }
        public static object CpeDegreeChArrayFetch { get; set; }
        public static object DsssPreamble { get; set; }
        public static object FftSemMimoFailedPointsFetch { get; set; }
        public static object FftSemMimoFailedPointsWithCenterFetch { get; set; }
        public static object FftSemMimoInfoFetch { get; set; }
        public static object FreqRespTraceStrmCh { get; set; }
        public static object LsigBitsFetch { get; set; }
        public static object MacTable11ahFetch { get; set; }
        public static object SummaryTableChan { get; set; }
        public static object SummaryTableChanSeg2 { get; set; }
        public static object SummaryTableStrm { get; set; }
        public static object SummaryTableStrmSeg2 { get; set; }
        public static object TimeOffsetAvgChArrayFetch { get; set; }
        public static object TraceEvmCarrierStrm { get; set; }
        public static object TraceEvmSymbolStrm { get; set; }
        public static object TraceViewCarrierEqImplFetch { get; set; }
        public static object TraceViewEvmVsSymShortFetch { get; set; }
        public static object TraceViewFftSemSpecFetch { get; set; }
        public static object TraceViewFftSemSpecRelLimitFetch { get; set; }
        public static object TraceViewStreamSpecFlatnessFetch { get; set; }
        public static object TraceViewStreamSpecFlatnessLowerLimitFetch { get; set; }
        public static object TraceViewStreamSpecFlatnessUpperLimitFetch { get; set; }
        public static object TraceViewStreamSpecFlatnessWorstMarginFetch { get; set; }
        public static object ofdm11acUserInfoFetch { get; set; }
        public static object ofdm11axExtraSymNumSigA1Fetch { get; set; }
        public static object ofdm11axExtraSymNumSigA2Fetch { get; set; }
    }
}
