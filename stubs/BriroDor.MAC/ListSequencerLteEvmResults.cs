// Stand-in for the host platform's measurement engines and signal processing: ListSequencerLteEvmResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerLteEvmResults
    {
        public static object MAC_TESTMETRICS_LTE_3GPPQAM16EVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_3GPPQAM64EVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_3GPPQPSKEVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_COMMONTRACKINGERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_DATAEVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_FREQERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_IQGAINIMBALANCE { get; set; }
        public static object MAC_TESTMETRICS_LTE_IQOFFSET { get; set; }
        public static object MAC_TESTMETRICS_LTE_IQQUADRATUREERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_IQTIMINGSKEW { get; set; }
        public static object MAC_TESTMETRICS_LTE_MAGNITUDEERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_OVERALLPASSFAIL { get; set; }
        public static object MAC_TESTMETRICS_LTE_OVERALLTXPOWER { get; set; }
        public static object MAC_TESTMETRICS_LTE_PEAKEVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_PEAKEVMSUBCARRIERINDEX { get; set; }
        public static object MAC_TESTMETRICS_LTE_PEAKEVMSYMBOLINDEX { get; set; }
        public static object MAC_TESTMETRICS_LTE_PHASEERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_REFRXPOWER { get; set; }
        public static object MAC_TESTMETRICS_LTE_REFRXQUALITY { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESCELLID { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESCELLIDGROUPSECTOR { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESCPLENGTHMODE { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESPILOTPRS { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESSYMTIMEADJUST { get; set; }
        public static object MAC_TESTMETRICS_LTE_RESSYNCTYPE { get; set; }
        public static object MAC_TESTMETRICS_LTE_RMSEVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP1 { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP12 { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP12_PASSFAIL { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP1_PASSFAIL { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP2 { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP21 { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP21_PASSFAIL { get; set; }
        public static object MAC_TESTMETRICS_LTE_RP2_PASSFAIL { get; set; }
        public static object MAC_TESTMETRICS_LTE_RSEVM { get; set; }
        public static object MAC_TESTMETRICS_LTE_RSTXPOWER { get; set; }
        public static object MAC_TESTMETRICS_LTE_SYMBOLCLOCKERROR { get; set; }
        public static object MAC_TESTMETRICS_LTE_SYNCCORRELATION { get; set; }
        public static object MAC_TESTMETRICS_LTE_TIMEOFFSET { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_Carrier_OFDM_Symb_Nums { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_Cp_Valid { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_DmrsInBandEmission { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_ErrorBoundary_PktAvg { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_Iq { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_IqGainImbalance { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_IqOriginOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_IqQuadErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_IqTimingSkew { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_MaxFreqErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_NumRbAlloc { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakEvmDataWithDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakEvmDataWithoutDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakEvmDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakEvmDmrs { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakMagErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakMevmDataWithDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakMevmDataWithoutDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakMevmDmrs { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_PeakPhaseErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RBAlloc { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsEvmDataWithDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsEvmDataWithoutDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsEvmDmrs { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsMagErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsMevmDataWithDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsMevmDataWithoutDecisionOffset { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsMevmDmrs { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_RmsPhaseErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_SymbolClockErr { get; set; }
        public static BriroDor.MAC.ListSequencerLteEvmResults SequencerResult_TimeOffset { get; set; }
    }
}
