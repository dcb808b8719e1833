// Stand-in for the host platform's measurement engines and signal processing: GmskEdgePvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class GmskEdgePvT : PvT
    {
        public enum EventErrorEnum
        {
            BurstNotFound,
            Warning,
            None,
            BurstSyncTypeCurrentSignalError,
            BurstSyncTimeNotProvidedError,
            DetectedSyncTimeOutsideSlotError,
        }
        public void StoreBebopOutputs(string p0) { }
        public void StoreBebopParams(string p0) { }
        public BriroDor.Types.GsmIncludeExclude AqpskAutoDet { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.SA.Data.GsmBurstAlign BurstAlign { get; set; }
        public bool[] BurstFoundArray { get; set; }
        public double[] BurstMidambleMaqSqArray { get; set; }
        public int[] BurstModeArray { get; set; }
        public double BurstSearchAmplitudeDelta { get; set; }
        public double BurstSearchThreshold { get; set; }
        public double[] BurstTailMaqSqArray { get; set; }
        public BriroDor.Types.GsmBurstType BurstType { get; set; }
        public double[] BurstUsefulMaqSqArray { get; set; }
        public BriroDor.Types.GsmCarrier Carrier { get; set; }
        public object CarrierBandpassFilter { get; set; }
        public int CodeWordLength { get; set; }
        public bool DemodEdgeHb16QamSlot { get; set; }
        public bool DemodEdgeHb32QamSlot { get; set; }
        public bool DemodEdgeHbQpskSlot { get; set; }
        public bool DemodEdgeNb16QamSlot { get; set; }
        public bool DemodEdgeNb32QamSlot { get; set; }
        public bool DemodEdgeNb8PskSlot { get; set; }
        public bool DemodGsmAccessSlot { get; set; }
        public bool DemodGsmNormalSlot { get; set; }
        public bool DemodGsmNormalVamos1SlotFlag { get; set; }
        public bool DemodGsmSyncSlot { get; set; }
        public bool DemodOscDLSlot { get; set; }
        public int DetectedTsc { get; set; }
        public double[] EstimatedMagSqArray { get; set; }
        public BriroDor.MAC.GmskEdgePvT.EventErrorEnum EventErrorId { get; set; }
        public double Gsm1stBurstWidthTime { get; set; }
        public int[] GsmBurstMidambleStartPointArray { get; set; }
        public int[] GsmBurstMidambleStopPointArray { get; set; }
        public int[] GsmBurstUsefulStartPointArray { get; set; }
        public int[] GsmBurstUsefulStopPointArray { get; set; }
        public int[] GsmDetectedModSchemeArray { get; set; }
        public int[] GsmDetectedTscArray { get; set; }
        public int GsmSelectedBurstIndex { get; set; }
        public int GsmSelectedSlotStartPoint { get; set; }
        public int GsmSelectedSlotStopPoint { get; set; }
        public bool[] GsmValidBurstForMaskArray { get; set; }
        public bool HighSymbolRateModeFlag { get; set; }
        public int HsrPulseShapeFilter { get; set; }
        public bool IsEdgeEvo { get; set; }
        public bool IsEdgeEvoOsc { get; set; }
        public bool IsEstimatedCarrierPwrMode { get; set; }
        public bool IsLastSlotValid { get; set; }
        public BriroDor.Types.GsmManualMethod ManualMethod { get; set; }
        public bool ManualMethodStateOn { get; set; }
        public BriroDor.Types.GsmBurstMode ManualModSchemeForHsr { get; set; }
        public BriroDor.Types.GsmBurstMode ManualModSchemeForNormal { get; set; }
        public BriroDor.MAC.GmskEdgePvT.MeasModeEnum MeasMode { get; set; }
        public enum MeasModeEnum
        {
            Auto,
            Gmsk,
            Edge,
        }
        public bool ModSchemeAuto { get; set; }
        public int NsrPulseShapeFilter { get; set; }
        public double RfSyncDelay { get; set; }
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
        public double SlotMarginTime { get; set; }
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
        public double TanAqpskAlpha { get; set; }
        public int TimeSlot { get; set; }
        public bool TimeSlotStateOn { get; set; }
        public Keysight.SA.Data.GsmTimeSlotLength TimeslotLength { get; set; }
        public int Tsc { get; set; }
        public bool TscStateAutoDet { get; set; }
        public float[] UserDefinedFilterCoefNsrV { get; set; }
    }
}
