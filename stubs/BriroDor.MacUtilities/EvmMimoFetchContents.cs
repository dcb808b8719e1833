// Stand-in for the host platform's measurement engines and signal processing: EvmMimoFetchContents (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public enum EvmMimoFetchContents
    {
        ActualDataratFetch,
        BurstInfoFetch,
        ChanMatrix,
        Climits,
        CpeDegreeChArrayFetch,
        DsssPreamble,
        FftSemMimoFailedPointsFetch,
        FftSemMimoFailedPointsWithCenterFetch,
        FftSemMimoInfoFetch,
        FreqRespTraceStrmCh,
        LsigBitsFetch,
        MacTable11ahFetch,
        SummaryTableChan,
        SummaryTableChanSeg2,
        SummaryTableStrm,
        SummaryTableStrmSeg2,
        TimeOffsetAvgChArrayFetch,
        TraceEvmCarrierStrm,
        TraceEvmSymbolStrm,
        TraceViewCarrierEqImplFetch,
        TraceViewEvmVsSymShortFetch,
        TraceViewFftSemSpecFetch,
        TraceViewFftSemSpecRelLimitFetch,
        TraceViewStreamSpecFlatnessFetch,
        TraceViewStreamSpecFlatnessLowerLimitFetch,
        TraceViewStreamSpecFlatnessUpperLimitFetch,
        TraceViewStreamSpecFlatnessWorstMarginFetch,
        ofdm11acUserInfoFetch,
        ofdm11axExtraSymNumSigA1Fetch,
        ofdm11axExtraSymNumSigA2Fetch,
    }
}
