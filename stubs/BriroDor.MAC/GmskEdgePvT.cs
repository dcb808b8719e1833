// Stand-in for the host platform's measurement engines and signal processing: GmskEdgePvT (BriroDor.MAC), the
// GSM/EDGE power vs time engine. On the captured envelope it lays the slots of 576.9 us from the start of the
// capture, each holding a normal GMSK burst (147 useful symbols of 48/13 us, centred in the slot, midamble at
// symbols 61 to 86, three tail symbols at each end), with the configured training sequence: the simulated
// carrier is on all the time. A slot's burst is found when its useful part is above the burst search threshold
// (dB below the strongest slot); the slot powers are the mean squared volts of those parts.
namespace BriroDor.MAC
{
    public class GmskEdgePvT : PvT
    {
        const double SlotTime = 15e-3 / 26, SymbolTime = 48e-6 / 13;

        protected override void FindBursts(Agilent.Common.MemoryManager.IArraySegmentEx<float> magSqr, double dt)
        {
            base.FindBursts(magSqr, dt);
            int points = magSqr == null ? 0 : magSqr.Length;
            int slots = (int)System.Math.Floor(points * dt / SlotTime + 1e-6);
            if (MaxNumOfBurstsToFind > 0) slots = System.Math.Min(slots, MaxNumOfBurstsToFind);
            BurstFoundArray = new bool[slots]; GsmValidBurstForMaskArray = new bool[slots]; BurstModeArray = new int[slots];
            BurstUsefulMaqSqArray = new double[slots]; BurstMidambleMaqSqArray = new double[slots]; BurstTailMaqSqArray = new double[slots]; EstimatedMagSqArray = new double[slots];
            GsmBurstUsefulStartPointArray = new int[slots]; GsmBurstUsefulStopPointArray = new int[slots];
            GsmBurstMidambleStartPointArray = new int[slots]; GsmBurstMidambleStopPointArray = new int[slots];
            GsmDetectedModSchemeArray = new int[slots]; GsmDetectedTscArray = new int[slots];
            System.Func<double, int> point = t => System.Math.Min(points - 1, System.Math.Max(0, (int)System.Math.Round(t / dt)));
            double peak = 0;
            for (int i = 0; i < slots; i++)
            {
                double burstStart = i * SlotTime + (SlotTime - 147 * SymbolTime) / 2;
                GsmBurstUsefulStartPointArray[i] = point(burstStart); GsmBurstUsefulStopPointArray[i] = point(burstStart + 147 * SymbolTime) - 1;
                GsmBurstMidambleStartPointArray[i] = point(burstStart + 61 * SymbolTime); GsmBurstMidambleStopPointArray[i] = point(burstStart + 87 * SymbolTime) - 1;
                BurstUsefulMaqSqArray[i] = EstimatedMagSqArray[i] = Mean(magSqr, GsmBurstUsefulStartPointArray[i], GsmBurstUsefulStopPointArray[i]);
                BurstMidambleMaqSqArray[i] = Mean(magSqr, GsmBurstMidambleStartPointArray[i], GsmBurstMidambleStopPointArray[i]);
                int tail = System.Math.Max(1, point(3 * SymbolTime));
                BurstTailMaqSqArray[i] = (Mean(magSqr, GsmBurstUsefulStartPointArray[i], GsmBurstUsefulStartPointArray[i] + tail - 1) + Mean(magSqr, GsmBurstUsefulStopPointArray[i] - tail + 1, GsmBurstUsefulStopPointArray[i])) / 2;
                peak = System.Math.Max(peak, BurstUsefulMaqSqArray[i]);
            }
            int found = 0, first = -1;
            for (int i = 0; i < slots; i++)
            {
                BurstFoundArray[i] = GsmValidBurstForMaskArray[i] = BurstUsefulMaqSqArray[i] > 0 && BurstUsefulMaqSqArray[i] >= peak * System.Math.Pow(10, BurstSearchThreshold / 10);
                BurstModeArray[i] = (int)(BurstFoundArray[i] ? BriroDor.Types.GsmBurstMode.GmskNormal : BriroDor.Types.GsmBurstMode.Unknown);
                GsmDetectedModSchemeArray[i] = BurstFoundArray[i] ? (int)BriroDor.Types.GsmModSchemeType.Gmsk : -1;
                GsmDetectedTscArray[i] = BurstFoundArray[i] ? Tsc : -1;
                if (BurstFoundArray[i]) { found++; if (first < 0) first = i; }
            }
            NumOfBurstsFound = found;
            BurstFound = found > 0;
            // The start, width and threshold of each burst found, in the order found.
            var starts = new System.Collections.Generic.List<double>();
            for (int i = 0; i < slots; i++) if (BurstFoundArray[i]) starts.Add(GsmBurstUsefulStartPointArray[i] * dt);
            BurstStartTime = starts.ToArray();
            BurstWidthTime = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(147 * SymbolTime, found));
            BurstThresholdResult = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat(10 * System.Math.Log10(peak * System.Math.Pow(10, BurstSearchThreshold / 10) / 50 * 1e3), found));
            EventErrorId = found > 0 ? EventErrorEnum.None : EventErrorEnum.BurstNotFound;
            DetectedTsc = Tsc;
            Gsm1stBurstWidthTime = 147 * SymbolTime;
            // The selected slot: the time slot set, else the first burst found.
            int selected = TimeSlotStateOn && TimeSlot < slots ? TimeSlot : System.Math.Max(first, 0);
            GsmSelectedBurstIndex = first < 0 ? -1 : 0;
            GsmSelectedSlotStartPoint = point(selected * SlotTime); GsmSelectedSlotStopPoint = point((selected + 1) * SlotTime) - 1;
            IsLastSlotValid = slots > 0 && BurstFoundArray[slots - 1];
        }

        static double Mean(Agilent.Common.MemoryManager.IArraySegmentEx<float> magSqr, int from, int to)
        {
            double sum = 0;
            for (int i = from; i <= to; i++) sum += magSqr[i];
            return to >= from ? sum / (to - from + 1) : 0;
        }
        public enum EventErrorEnum
        {
            BurstNotFound,
            Warning,
            None,
            BurstSyncTypeCurrentSignalError,
            BurstSyncTimeNotProvidedError,
            DetectedSyncTimeOutsideSlotError,
        }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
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
