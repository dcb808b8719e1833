// Stand-in for the host platform's measurement engines and signal processing: EdgeLoopbackBerInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class EdgeLoopbackBerInterface : MeasInterfaceBase
    {
        public bool AutoModFmt_NonTscSync { get; set; }
        public bool[] BitPatternID1 { get; set; }
        public bool[] BitPatternID2 { get; set; }
        public bool[] BitPatternID3 { get; set; }
        public bool[] BitPatternID4 { get; set; }
        public double BurstThresholdInDB { get; set; }
        public int CodeWordLength { get; set; }
        public bool CompensateDroop { get; set; }
        public bool CompensatePolarTimeSkew { get; set; }
        public bool DemodEdgeHb16QamSlot { get; set; }
        public bool DemodEdgeHb32QamSlot { get; set; }
        public bool DemodEdgeHbQpskSlot { get; set; }
        public bool DemodEdgeNb16QamSlot { get; set; }
        public bool DemodEdgeNb32QamSlot { get; set; }
        public bool DemodEdgeNb8PskSlot { get; set; }
        public bool DemodGsmAccessSlot { get; set; }
        public bool DemodGsmNormalSlot { get; set; }
        public bool DemodGsmSyncSlot { get; set; }
        public bool DemodOscDLSlotFlag { get; set; }
        public double DiscardThreshold { get; set; }
        public bool EnableEvoFeatures { get; set; }
        public int FreqEstMethodInTscSyncBlock { get; set; }
        public bool HighSymbolRateModeFlag { get; set; }
        public int HsrPulseShapeFilter { get; set; }
        public int ManualSlotIndex { get; set; }
        public int ManualSymbolDelay { get; set; }
        public int ManualTscIndex { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public bool SSyncNonTsc_selectHsr16QamFlag { get; set; }
        public bool SSyncNonTsc_selectHsr32QamFlag { get; set; }
        public bool SSyncNonTsc_selectHsrQpskFlag { get; set; }
        public bool SSyncNonTsc_selectNsr16QamFlag { get; set; }
        public bool SSyncNonTsc_selectNsr32QamFlag { get; set; }
        public bool SSyncNonTsc_selectNsr8PskFlag { get; set; }
        public bool SSyncNonTsc_selectNsrGmskFlag { get; set; }
        public bool SSyncNonTsc_selectNsrOscDlFlag { get; set; }
        public bool SSyncTsc_selectAccessGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectHb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHbQpskSlotFlag { get; set; }
        public bool SSyncTsc_selectNb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb8PskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbOscDLSlotFlag { get; set; }
        public bool SSyncTsc_selectSyncGmskSlotFlag { get; set; }
        public bool SelectiveSyncForNonTscSyncFlag { get; set; }
        public bool SelectiveSyncForTscSyncFlag { get; set; }
        public bool ShowDiscardBits { get; set; }
        public bool ShowMatchedPatternID { get; set; }
        public int SlotSyncMode { get; set; }
        public string TailBitsHB16QAM_1 { get; set; }
        public string TailBitsHB16QAM_2 { get; set; }
        public string TailBitsHB32QAM_1 { get; set; }
        public string TailBitsHB32QAM_2 { get; set; }
        public string TailBitsHBQPSK_1 { get; set; }
        public string TailBitsHBQPSK_2 { get; set; }
        public string TailBitsNB16QAM_1 { get; set; }
        public string TailBitsNB16QAM_2 { get; set; }
        public string TailBitsNB32QAM_1 { get; set; }
        public string TailBitsNB32QAM_2 { get; set; }
        public int TscSyncMode { get; set; }
    }
}
