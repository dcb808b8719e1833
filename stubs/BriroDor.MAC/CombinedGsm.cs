// Stand-in for the host platform's measurement engines and signal processing: the CombinedGsm engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class CombinedGsm : BriroDor.MAC.MacEngineBase
    {
        // The modulation average method in log and the ORFS filter: enums the measurement's settings hold.
        public enum ModAvgTypeLog
        {
            Log,
            Power,
        }
        public enum OrfsFilterType
        {
            Gaussian,
            Flattop,
        }
        // The phase and frequency error format is GSM to the results and RadioFormatPfer to the set-up; EDGE alike.
        public enum RadioFormatType
        {
            GSM = 0,
            EDGE = 1,
            RadioFormatPfer = 0,
            RadioFormatEdge = 1,
            Gsm = 0,
        }

        // A plain stand-in for the combined GSM engine: at each frequency of the list it captures the envelope of the
        // simulated input in the 510 kHz IF band (as the power vs time engine does), one slot of 156.25 symbols at 4
        // samples a symbol for each burst measured; each slot holds a normal burst of 147 useful symbols centred in it,
        // its T0 at the midamble's centre (the simulated carrier is on all the time). It demodulates each burst as an
        // ideal one: no phase, EVM or magnitude error, the training sequence asked for, and the carrier's frequency
        // error against the frequency. The burst power is the steady envelope over its useful part; the ORFS
        // offsets' powers are those of the simulated spectrum at each offset in its bandwidth (as the ORFS engine
        // measures them), the modulation and switching spectra alike. It makes no harmonics or zero span results.
        public CombinedGsm()
        {
            IqConfigToFreqIndex = new int[8];
            ListFrequency = new double[8];
            RadioFormat = new RadioFormatType[8];
            NumModOffsets = new int[8];
            NumTransOffsets = new int[8];
            PvTBitMap = new int[2];
            PvTBitMapBackup = new int[2];
        }

        const int SlotSamples = 625, Offsets = 15, OffsetValues = 60, SwitchingValues = 30;
        const double UsefulStart = (156.25 - 147) / 2 * 4, T0 = UsefulStart + 74 * 4;

        /// <summary>
        /// Unlike the real engine, which demodulates captured bursts, this stub reads no sync, TSC
        /// sync or gate setting. PferTSC and EdgeTSC report ManualTscIndex whatever the signal, and
        /// HarmonicsTraces, ZeroSpanTrace and IqAcqDataFloat are left unset.
        /// </summary>
        public override void Execute()
        {
            const double symbolRate = 13e6 / 48;
            int n = System.Math.Max(NumOfSweep, 1), bursts = System.Math.Min(System.Math.Max(NumOfBursts, 1), 16), samples = bursts * SlotSamples;
            SampleInterval = 1 / (4 * symbolRate);
            SymbolRate = symbolRate;
            ActualIFBw = 510e3;
            SingleAcqSamples = samples;
            ActualAcquisitionPoints = n * samples;
            BurstLengthInSample = SlotSamples;
            EachFreqStart = new int[n];
            EachFreqLength = new int[n];
            IQMagSqr = new float[n * samples];
            BebopSuccess = new bool[n];
            BebopStateActive = BebopState && (PferTestBitMap != 0 || EdgeTestBitMap != 0);
            PvtStateActive = PvtState && (PvTBitMap[0] | PvTBitMap[1] | PvTBitMapBackup[0] | PvTBitMapBackup[1]) != 0;
            OrfsStateActive = OrfsState && ORFSBitMap != 0;
            HarmonicsStateActive = ZeroSpanStateActive = false;
            CaptureSuccess = BebopStateActive || PvtStateActive || OrfsStateActive;
            MaxRfEnvPower = 0;
            double[] frequencyError = new double[n], zeros = new double[n], iqOffset = new double[n], tsc = new double[n];
            double[] eachFrequencyError = new double[16 * n], eachZeros = new double[16 * n], eachIqOffset = new double[16 * n], eachTsc = new double[16 * n];
            UsefulPartMagSq = new double[16 * n];
            EachT0OffsetRaw = new double[16 * n];
            EachBurstMeasStart = new int[16 * n];
            var multiOffset = new double[OffsetValues * n];
            var multiOffsetAll = new double[OffsetValues * 16 * n];
            for (int i = 0; i < n; i++)
            {
                double power = SimulatedEnvelope.InBandWatts(ListFrequency[i], ActualIFBw, -ExternalAtten) * 50;
                EachFreqStart[i] = i * samples;
                EachFreqLength[i] = samples;
                for (int j = 0; j < samples; j++) IQMagSqr[i * samples + j] = (float)power;
                MaxRfEnvPower = System.Math.Max(MaxRfEnvPower, power);
                frequencyError[i] = IdealModulation.FrequencyErrorHz(ListFrequency[i]);
                BebopSuccess[i] = System.Math.Abs(frequencyError[i]) <= 100e3;
                iqOffset[i] = IdealModulation.NoOffsetDb;
                tsc[i] = ManualTscIndex;
                for (int b = 0; b < 16; b++)
                {
                    int index = 16 * i + b;
                    eachFrequencyError[index] = frequencyError[i];
                    eachIqOffset[index] = iqOffset[i];
                    eachTsc[index] = tsc[i];
                    EachBurstMeasStart[index] = EachFreqStart[i] + System.Math.Min(b, bursts - 1) * SlotSamples;
                    EachT0OffsetRaw[index] = T0;
                    UsefulPartMagSq[index] = power;
                }

                // ORFS: the lower and upper power of each modulation offset, then (30 values on) of each switching offset.
                for (int k = 0; k < SwitchingValues; k++) multiOffset[OffsetValues * i + k] = multiOffset[OffsetValues * i + SwitchingValues + k] = -999;
                for (int k = 0; OrfsStateActive && k < System.Math.Min(NumModOffsets[i], Offsets); k++)
                    OffsetPowers(multiOffset, OffsetValues * i + 2 * k, ListFrequency[i], ModulationOffsetFrequency[Offsets * i + k], ModulationOffsetRbw[Offsets * i + k]);
                for (int k = 0; OrfsStateActive && k < System.Math.Min(NumTransOffsets[i], Offsets); k++)
                    OffsetPowers(multiOffset, OffsetValues * i + SwitchingValues + 2 * k, ListFrequency[i], SwitchingOffsetFrequency[Offsets * i + k], SwitchingOffsetRbw[Offsets * i + k]);
                // Each burst under the ORFS test, in the order tested, sees the same steady carrier.
                for (int b = 0, tested = 0; b < 16; b++)
                    if ((ORFSBitMap & (1 << b)) != 0) System.Array.Copy(multiOffset, OffsetValues * i, multiOffsetAll, OffsetValues * (16 * i + tested++), OffsetValues);
            }
            MultiOffsetResults = Segment(multiOffset);
            MultiOffsetAllResults = Segment(multiOffsetAll);
            PferAvgRmsPhaseError = PferMaxRmsPhaseError = PferAvgPeakPhaseError = PferMaxPeakPhaseError = zeros;
            PferAvgPeakPhaseSymbol = PferMaxPeakPhaseSymbol = PferAvgT0Offset = PferMaxT0Offset = zeros;
            PferAvgFrequencyError = PferMaxFrequencyError = EdgeFreqErr = EdgeFreqErrMax = frequencyError;
            PferAvgIqOffset = PferMaxIqOffset = EdgeIqOffset = iqOffset;
            PferTSC = EdgeTSC = tsc;
            EdgeEvmRms = EdgeEvmRmsMax = EdgeEvmPeak = EdgeEvmPeakMax = EdgeEvmPeakSym = EdgeEvm95th = zeros;
            EdgeMagErr = EdgeMagErrMax = EdgeMagPeak = EdgeMagPeakMax = EdgePhaseErr = EdgePhaseErrMax = zeros;
            EdgePhasePeak = EdgePhasePeakMax = EdgeAmpDroop = EdgeT0Offset = EdgeAMPMOffset = zeros;
            // Each burst's demodulated results.
            EachPferRmsPhaseError = EachPferPeakPhaseError = EachPferPeakPhaseSymbol = EachT0Offset = eachZeros;
            EachEdgeEvm95th = EachEdgeEvmRms = EachEdgeEvmPeak = EachEdgeEvmPeakSym = EachEdgeMagErr = EachEdgeMagPeak = eachZeros;
            EachEdgePhaseErr = EachEdgePhasePeak = EachEdgeAmpDroop = EachEdgeAMPMOffset = eachZeros;
            EachPferFrequencyError = EachEdgeFreqErr = eachFrequencyError;
            EachIqOffset = eachIqOffset;
            EachTSC = eachTsc;
            OnCompleted();
        }

        // The power (dBm) below and above the frequency at the offset, in the offset's bandwidth.
        static void OffsetPowers(double[] results, int at, double frequency, double offset, double rbw)
        {
            results[at] = Orfs.PowerAt(frequency - offset, rbw > 0 ? rbw : 30e3);
            results[at + 1] = Orfs.PowerAt(frequency + offset, rbw > 0 ? rbw : 30e3);
        }

        static Agilent.Common.MemoryManager.ArraySegmentEx<double> Segment(double[] values)
        {
            var segment = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
            segment.CopyFrom(values);
            return segment;
        }

        public void Dispose() { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public bool AutoSync { get; set; }
        public int AverageCounter { get; set; }
        public int AverageDemodNumber { get; set; }
        public int AverageNumber { get; set; }
        public int AverageOrfsNumber { get; set; }
        public int AveragePvTNumber { get; set; }
        public bool AverageState { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool BebopState { get; set; }
        public bool BebopStateActive { get; set; }
        public bool[] BebopSuccess { get; set; }
        public bool BurstAlignGsmHalfBitOffsetFlag { get; set; }
        public double BurstInterval { get; set; }
        public int BurstLengthInSample { get; set; }
        public bool CaptureSuccess { get; set; }
        public int CarrierMode { get; set; }
        public double CenterFrequency { get; set; }
        public bool CompensateDroop { get; set; }
        public bool CompensatePolarTimeSkew { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DemodBitsComputeFlag { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double EAttenBurstOffset { get; set; }
        public double EAttenGateRecovery { get; set; }
        public int[] EachBurstMeasStart { get; set; }
        public double[] EachEdgeAMPMOffset { get; set; }
        public double[] EachEdgeAmpDroop { get; set; }
        public double[] EachEdgeEvm95th { get; set; }
        public double[] EachEdgeEvmPeak { get; set; }
        public double[] EachEdgeEvmPeakSym { get; set; }
        public double[] EachEdgeEvmRms { get; set; }
        public double[] EachEdgeFreqErr { get; set; }
        public double[] EachEdgeMagErr { get; set; }
        public double[] EachEdgeMagPeak { get; set; }
        public double[] EachEdgePhaseErr { get; set; }
        public double[] EachEdgePhasePeak { get; set; }
        public int[] EachFreqLength { get; set; }
        public int[] EachFreqStart { get; set; }
        public double[] EachIqOffset { get; set; }
        public double[] EachPferFrequencyError { get; set; }
        public double[] EachPferPeakPhaseError { get; set; }
        public double[] EachPferPeakPhaseSymbol { get; set; }
        public double[] EachPferRmsPhaseError { get; set; }
        public double[] EachT0Offset { get; set; }
        public double[] EachT0OffsetRaw { get; set; }
        public double[] EachTSC { get; set; }
        public double[] EdgeAMPMOffset { get; set; }
        public double[] EdgeAmpDroop { get; set; }
        public double[] EdgeEvm95th { get; set; }
        public double[] EdgeEvmPeak { get; set; }
        public double[] EdgeEvmPeakMax { get; set; }
        public double[] EdgeEvmPeakSym { get; set; }
        public double[] EdgeEvmRms { get; set; }
        public double[] EdgeEvmRmsMax { get; set; }
        public double[] EdgeFreqErr { get; set; }
        public double[] EdgeFreqErrMax { get; set; }
        public double[] EdgeIqOffset { get; set; }
        public double[] EdgeMagErr { get; set; }
        public double[] EdgeMagErrMax { get; set; }
        public double[] EdgeMagPeak { get; set; }
        public double[] EdgeMagPeakMax { get; set; }
        public double[] EdgePhaseErr { get; set; }
        public double[] EdgePhaseErrMax { get; set; }
        public double[] EdgePhasePeak { get; set; }
        public double[] EdgePhasePeakMax { get; set; }
        public double[] EdgeT0Offset { get; set; }
        public double[] EdgeTSC { get; set; }
        public int EdgeTestBitMap { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public double[] HarmonicsFreqList { get; set; }
        public double HarmonicsInterval { get; set; }
        public bool HarmonicsState { get; set; }
        public bool HarmonicsStateActive { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<double>[] HarmonicsTraces { get; set; }
        public double IFGain { get; set; }
        public float[] IQMagSqr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqAcqDataFloat { get; set; }
        public int[] IqConfigToFreqIndex { get; set; }
        public bool IqConstellationComputeFlag { get; set; }
        public bool IqOffsetComputeFlag { get; set; }
        public object LOMode { get; set; }
        public double[] ListFrequency { get; set; }
        public double ListGateRecovery { get; set; }
        public BriroDor.MAC.ListInfo.ListInfoGateSource ListGateSource { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int ManualSlotIndex { get; set; }
        public int ManualSymbolDelay { get; set; }
        public int ManualTscIndex { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MeasCycleTime { get; set; }
        public double MeasOffset { get; set; }
        public BriroDor.MAC.Orfs.MeasType MeasTypeSelection { get; set; }
        public double MechAttenuation { get; set; }
        public BriroDor.MAC.Orfs.ModAverage ModulationAverageMethod { get; set; }
        public BriroDor.MAC.CombinedGsm.ModAvgTypeLog ModulationAverageMethodLog { get; set; }
        public double[] ModulationOffsetFrequency { get; set; }
        public double[] ModulationOffsetRbw { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<double> MultiOffsetAllResults { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<double> MultiOffsetResults { get; set; }
        public int[] NumModOffsets { get; set; }
        public int NumOfBursts { get; set; }
        public int NumOfContBursts { get; set; }
        public int NumOfHarmonics { get; set; }
        public int NumOfSweep { get; set; }
        public int[] NumTransOffsets { get; set; }
        public int ORFSBitMap { get; set; }
        public bool OrfsFastAverage { get; set; }
        public BriroDor.MAC.CombinedGsm.OrfsFilterType OrfsFilter { get; set; }
        public bool OrfsState { get; set; }
        public bool OrfsStateActive { get; set; }
        public double[] PferAvgFrequencyError { get; set; }
        public double[] PferAvgIqOffset { get; set; }
        public double[] PferAvgPeakPhaseError { get; set; }
        public double[] PferAvgPeakPhaseSymbol { get; set; }
        public double[] PferAvgRmsPhaseError { get; set; }
        public double[] PferAvgT0Offset { get; set; }
        public double[] PferMaxFrequencyError { get; set; }
        public double[] PferMaxIqOffset { get; set; }
        public double[] PferMaxPeakPhaseError { get; set; }
        public double[] PferMaxPeakPhaseSymbol { get; set; }
        public double[] PferMaxRmsPhaseError { get; set; }
        public double[] PferMaxT0Offset { get; set; }
        public double[] PferTSC { get; set; }
        public int PferTestBitMap { get; set; }
        public string PhysicsDataForSweep { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabledLocal { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public int PreTriggerPoints { get; set; }
        public double PreampMaxFreq { get; set; }
        public int[] PvTBitMap { get; set; }
        public int[] PvTBitMapBackup { get; set; }
        public bool PvtSecondaryState { get; set; }
        public bool PvtState { get; set; }
        public bool PvtStateActive { get; set; }
        public BriroDor.MAC.CombinedGsm.RadioFormatType[] RadioFormat { get; set; }
        public double ResolutionBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType ResolutionBWType { get; set; }
        public double SampleInterval { get; set; }
        public int SingleAcqSamples { get; set; }
        public int SlotSyncMode { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int SweepPoints { get; set; }
        public double SweepTime { get; set; }
        public double[] SwitchingOffsetFrequency { get; set; }
        public double[] SwitchingOffsetRbw { get; set; }
        public double SymbolRate { get; set; }
        public int SyncMode { get; set; }
        public int TimeSlotNo { get; set; }
        public bool TimeSlotOnFlag { get; set; }
        public int TimeSlotType { get; set; }
        public int TscSyncMode { get; set; }
        public bool UseEAttenSwitch { get; set; }
        public bool UsePreSelector { get; set; }
        public double[] UsefulPartMagSq { get; set; }
        public double VideoBW { get; set; }
        public double ZeroSpanCenterFreq { get; set; }
        public bool ZeroSpanState { get; set; }
        public bool ZeroSpanStateActive { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ZeroSpanTrace { get; set; }
    }
}
