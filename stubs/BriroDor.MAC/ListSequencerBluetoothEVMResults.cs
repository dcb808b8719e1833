// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBluetoothEVMResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerBluetoothEVMResults
    {
        public static object AveragePower { get; set; }
        public static object AveragePower_PF { get; set; }
        public static object CarrierFreqError { get; set; }
        public static object CarrierFreqError_PF { get; set; }
        public static object DeltaF1Avg { get; set; }
        public static object DeltaF1avg_PF { get; set; }
        public static object DeltaF2Min { get; set; }
        public static object DeltaF2Min_PF { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DeltaTxPower { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DetectedPacketSize { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModel { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModelBeta { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModelDeltaF1 { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModelDeltaF2 { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModelMaxF0FN { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults DispersionModelSigma { get; set; }
        public static object EDR_FrequencyOffsetWithLO { get; set; }
        public static object EDR_FrequencyOffsetWithLO_PF { get; set; }
        public static object EDR_FrequencyOffsetWithoutLO { get; set; }
        public static object EDR_FrequencyOffsetWithoutLO_PF { get; set; }
        public static object EDR_MaxPeakDeltaEVM { get; set; }
        public static object EDR_MaxPeakDeltaEVM_PF { get; set; }
        public static object EDR_MaxRmsDeltaEVM { get; set; }
        public static object EDR_MaxRmsDeltaEVM_PF { get; set; }
        public static object EDR_NinetyNinethPercentileDeltaEVM { get; set; }
        public static object EDR_NinetyNinethPercentileDeltaEVM_PF { get; set; }
        public static object EDR_RelativePowerAvgAt99 { get; set; }
        public static object EDR_RelativePowerAvgAt99_PF { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrBased1MbpsFrequencyOffset { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrBased2MbpsFrequencyOffset { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrBased3MbpsFrequencyOffset { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrBasedBestFrequency { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrBasedWorstFrequencyOffset { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrDeltaFrequency { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrDetectedMode { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrTxAcpL { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrTxAcpU { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults EdrTxPower { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults FrequencyOffset { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults FrequencyRate { get; set; }
        public static object MaxDrift { get; set; }
        public static object MaxDriftRate { get; set; }
        public static object MaxDriftRate_PF { get; set; }
        public static object MaxDrift_PF { get; set; }
        public static object OverallPassFail { get; set; }
        public static object PeakPower { get; set; }
        public static object PeakPower_PF { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxAcp { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxAcpL { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxAcpU { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxAverageFrequencyDeviation { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxInitialFrequencyDeviation { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxMaxPeakFrequencyDeviation { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxMinPeakFrequencyDeviation { get; set; }
        public static BriroDor.MAC.ListSequencerBluetoothEVMResults TxPower { get; set; }
    }
}
