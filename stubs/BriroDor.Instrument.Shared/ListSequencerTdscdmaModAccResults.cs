// Stand-in for the host platform's physics and hardware layer: ListSequencerTdscdmaModAccResults (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ListSequencerTdscdmaModAccResults
    {
        public static object FreqErrPassFail { get; set; }
        public static object GainImbalance { get; set; }
        public static object IQOffset { get; set; }
        public static object LimitPassFail { get; set; }
        public static object MagError { get; set; }
        public static int MaxValue { get; set; }
        public static object NoOfActiveChan { get; set; }
        public static object PeakEVMPassFail { get; set; }
        public static object PeakMagError { get; set; }
        public static object PeakPhaseError { get; set; }
        public static object PhaseError { get; set; }
        public static object PkActiveCDE { get; set; }
        public static object PkActiveCDECodeIndex { get; set; }
        public static object PkActiveCDECodeLevel { get; set; }
        public static object PkCDECodeIndex { get; set; }
        public static object PkCDECodeLevel { get; set; }
        public static object PkCDEPassFail { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkCarrierLeakage { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkCarrierLeakagePerSlot { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmAll { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmAllCalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmPriType1 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmPriType1CalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmPriType2 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmPriType2CalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkEvmSecType1 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkMagErrAll { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults PkPhaseErrAll { get; set; }
        public static object QuadError { get; set; }
        public static object RMSEVMPassFail { get; set; }
        public static object RhoPassFail { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmAll { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmAllCalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmPerSlot { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmPriType1 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmPriType1CalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmPriType2 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmPriType2CalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmSecType1 { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsEvmSecType1CalcUnits { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsMagErrAll { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsMagErrPerSlot { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsPhaseErrAll { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults RmsPhaseErrPerSlot { get; set; }
        public static global::BriroDor.Instrument.Shared.ListSequencerTdscdmaModAccResults Status { get; set; }
        public static object TimeOffset { get; set; }
        public static object UseFreqErrPassFail { get; set; }
        public static object UsePeakEVMPassFail { get; set; }
        public static object UsePkCDEPassFail { get; set; }
        public static object UseRMSEVMPassFail { get; set; }
        public static object UseRhoPassFail { get; set; }
    }
}
