// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWLANEVMResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWLANEVMResults
    {
        public static object CarrierSuppression { get; set; }
        public static object CarrierSuppressionDoneOK { get; set; }
        public static object CenterFreqLeakage { get; set; }
        public static object CenterFreqLeakageDoneOK { get; set; }
        public static double CenterFreqLeakageIQOffset { get; set; }
        public static object ChipClockError { get; set; }
        public static object ChipClockErrorDoneOK { get; set; }
        public static double ComponentPeakDataMax { get; set; }
        public static object ComponentPeakPilots { get; set; }
        public static double ComponentPeakPilotsMax { get; set; }
        public static double ComponentRmsDataMax { get; set; }
        public static object ComponentRmsPilots { get; set; }
        public static double ComponentRmsPilotsMax { get; set; }
        public static double ComponentSnrDataMin { get; set; }
        public static double ComponentSnrMin { get; set; }
        public static double ComponentSnrPilotsMin { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults DCOffset { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults DCOffset_dB { get; set; }
        public static object DSSS_Peak_EVM { get; set; }
        public static object DSSS_Peak_EVM_DoneOK { get; set; }
        public static object DataEvm { get; set; }
        public static object DataPeak { get; set; }
        public static object DataRms { get; set; }
        public static object DataSnr { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults Evm { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmDataCarriers { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmDataCarriers_Pk { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmDataCarriers_freq { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmDataCarriers_time { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmPilotCarriers { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmPilotCarriers_Pk { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmPilotCarriers_freq { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults EvmPilotCarriers_time { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults Evm_Pk { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults Evm_freq { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults Evm_time { get; set; }
        public static object FreqErr { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults FreqError { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults FreqError_SymClk { get; set; }
        public static double FrequencyError { get; set; }
        public static object FrequencyErrorDoneOK { get; set; }
        public static double IPhaseOffset { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults IQGain { get; set; }
        public static object IQGainImbalance { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults IQGain_dB { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults IQPhase { get; set; }
        public static object IQQuadError { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults NumDataCarriers { get; set; }
        public static object PassFailCCE { get; set; }
        public static object PassFailCFL { get; set; }
        public static object PassFailCS { get; set; }
        public static object PassFailFreqErr { get; set; }
        public static object PassFailOverall { get; set; }
        public static object PassFailPeakEvmTo1KChips { get; set; }
        public static object PassFailRMSEvm { get; set; }
        public static object PassFailSCE { get; set; }
        public static object PeakData { get; set; }
        public static object PeakEVM { get; set; }
        public static object PeakEvmTo1KChips { get; set; }
        public static object PeakEvmToAll { get; set; }
        public static double QPhaseOffset { get; set; }
        public static object RMSEVM { get; set; }
        public static object RMSEvm { get; set; }
        public static object RmsData { get; set; }
        public static object SpectralFlatnessDoneOK { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults Status { get; set; }
        public static object StatusCode { get; set; }
        public static BriroDor.MAC.ListSequencerWLANEVMResults SymbClkError { get; set; }
        public static object SymbolClockError { get; set; }
        public static object SymbolClockErrorDoneOK { get; set; }
        public static object TotalPass { get; set; }
    }
}
