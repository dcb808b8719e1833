// Stand-in for the host platform's measurement engines and signal processing: CombinedWlan (BriroDor.MAC),
// the combined WLAN engine (transmit power, transmit output spectrum, modulation accuracy per burst). A plain
// stand-in: each burst is the simulated input acquired at the burst's frequency across the IF bandwidth; its
// powers come from that signal, its modulation results are those of an ideal signal (no error; the residual
// error and IQ offset are the noise of the band; the frequency error is the carrier's offset). Spectrum
// emission offsets it does not measure stay -999, the results' own "no result".
namespace BriroDor.MAC
{
    public class CombinedWlan : MacEngineBase
    {
        public enum BurstTypeMode
        {
        }
        public enum MeasOpt
        {
            Fast,
            Balanced,
            Accuracy,
        }
        public enum RadioStandType
        {
        }
        public void Dispose() { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public double ATU { get; set; }
        public double AcquisitionTime { get; set; }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public double Actual_AcquisitionTime { get; set; }
        public double Actual_IFBW { get; set; }
        public double Actual_SampleInterval { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public object[] BurstLengthTimeArray { get; set; } = new object[MaxBursts];
        public object[] BurstPrefixTimeArray { get; set; } = new object[MaxBursts];
        public BriroDor.MAC.CombinedWlan.BurstTypeMode BurstType { get; set; }
        public double CaptureOffset { get; set; }
        public bool CaptureSuccess { get; set; }
        public double CenterFrequency { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public double[] CumulativeAcqTimeList { get; set; }
        public double DSSSChipRate { get; set; }
        public double DSSSClockAdjust { get; set; }
        public bool DSSSDataModAuto { get; set; }
        public int DSSSDataModFmtIn { get; set; }
        public int DSSSDescramble { get; set; }
        public bool DSSSEqFilt { get; set; }
        public double DSSSEqFiltAlpha { get; set; }
        public int DSSSEqFiltLen { get; set; }
        public int DSSSMeasFilter { get; set; }
        public int DSSSMeasInterval { get; set; }
        public int DSSSMeasOffset { get; set; }
        public int DSSSRefFilter { get; set; }
        public int DSSSResLenIn { get; set; }
        public int DSSSResLenMax { get; set; }
        public bool DSSSResultLengthAuto { get; set; }
        public bool DSSSTrkPhase { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public object[] EVMLowerLimitArray { get; set; } = new object[MaxBursts];
        public object[] EVMUpperLimitArray { get; set; } = new object[MaxBursts];
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public bool FartherOffsetEnable { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateMethod GateMethod { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual GateRecoveryMode { get; set; }
        public Keysight.SA.Data.ListIqInfo[] HWAccListIqConfig { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public System.Array IqAcqDataDouble { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> IqRawDataAllVr { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool[] IsEvmInvalid { get; set; } = new bool[MaxBursts];
        public bool IsOptionInvalid { get; set; }
        public bool[] IsPowerInvalid { get; set; } = new bool[MaxBursts];
        public double[] LimitValueRelArray { get; set; }
        public double MaxRfEnvPower { get; set; }
        public BriroDor.MAC.CombinedWlan.MeasOpt MeasOptimization { get; set; }
        public double MechAttenuation { get; set; }
        public bool ModAccuracyOn { get; set; }
        public int ModAccuracyStartBurst { get; set; }
        public int ModAccuracyStopBurst { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ModScalerReslutsTable { get; set; }
        public int NumOfBursts { get; set; }
        public int NumOfOffset { get; set; }
        public int NumOfRealOffset { get; set; }
        public bool OFDMDataModAuto { get; set; }
        public int OFDMDataModFmtIn { get; set; }
        public int OFDMEqTraining { get; set; }
        public int OFDMFFTLength { get; set; }
        public double OFDMGuardIntervalLength { get; set; }
        public int OFDMMaximumResultLength { get; set; }
        public int OFDMMeasInterval { get; set; }
        public int OFDMMeasOffset { get; set; }
        public bool OFDMMirrorFreq { get; set; }
        public int OFDMResLenIn { get; set; }
        public bool OFDMResultLengthAuto { get; set; }
        public int OFDMSubcarrierIndex { get; set; }
        public int OFDMSubcarrierSel { get; set; }
        public double OFDMSymTimeAdj { get; set; }
        public bool OFDMTrkAmp { get; set; }
        public bool OFDMTrkPhase { get; set; }
        public bool OFDMTrkTiming { get; set; }
        public string PhysicsServerLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public BriroDor.MAC.CombinedWlan.RadioStandType RadioStd { get; set; }
        public bool RfEnvelopeOn { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> RfEnvelopeTrace { get; set; }
        public double SampleInterval { get; set; }
        public double[] SemResultsTable { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SpectralFlatnessV { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool TxOutputLimitState { get; set; }
        public bool TxOutputSpecOn { get; set; }
        public int TxOutputStartBurst { get; set; }
        public int TxOutputStopBurst { get; set; }
        public bool TxPowerAverageState { get; set; }
        public double[] TxPowerResultsTable { get; set; }
        public int TxPowerStartBurst { get; set; }
        public int TxPowerStopBurst { get; set; }
        public int VideoDecimation { get; set; }

        private const int MaxBursts = 36, Points = 1000;
        private volatile bool _aborted;
        public override void Setup() { _aborted = false; CaptureSuccess = false; }
        public override void Abort() { _aborted = true; }

        public override void Execute()
        {
            _aborted = false;
            int bursts = System.Math.Max(1, System.Math.Min(MaxBursts, NumOfBursts));
            double band = IFBW > 0 ? IFBW : 20e6, rate = band * 1.25;
            var tx = new double[76];
            var sem = new double[432];
            var mod = new float[396];
            for (int i = 0; i < tx.Length; i++) tx[i] = -999;
            for (int i = 0; i < sem.Length; i++) sem[i] = -999;
            for (int i = 0; i < mod.Length; i++) mod[i] = -999;
            double sumMw = 0, peakTotal = double.NegativeInfinity, peakPsd = double.NegativeInfinity;
            bool dsss = (int)RadioStd == 1 || (int)RadioStd == 3;
            for (int b = 0; b < bursts; b++)
            {
                double center = HWAccListIqConfig != null && b < HWAccListIqConfig.Length && HWAccListIqConfig[b] != null ? HWAccListIqConfig[b].Frequency : CenterFrequency;
                double total = SimulatedIq.BandDbm(center, band);
                // The peak density in 1 MHz: the carrier where it lies in the band, else the noise of 1 MHz.
                double psd = SimulatedIq.CarrierInBand(center, band) ? SimulatedIq.BandDbm(SimulatedInput.CarrierHz, 1e6) : SimulatedInput.NoiseDbm(1e6);
                if (b >= TxPowerStartBurst && b <= System.Math.Max(TxPowerStartBurst, TxPowerStopBurst))
                {
                    tx[2 * b] = total; tx[2 * b + 1] = psd;
                    sumMw += System.Math.Pow(10, total / 10);
                    peakTotal = System.Math.Max(peakTotal, total); peakPsd = System.Math.Max(peakPsd, psd);
                }
                if (TxOutputSpecOn && b >= TxOutputStartBurst && b <= System.Math.Max(TxOutputStartBurst, TxOutputStopBurst) && 36 * b + 1 < sem.Length)
                {
                    sem[36 * b] = total; sem[36 * b + 1] = psd;
                }
                if (ModAccuracyOn && b >= ModAccuracyStartBurst && b <= System.Math.Max(ModAccuracyStartBurst, ModAccuracyStopBurst))
                {
                    double residual = SimulatedIq.NoiseToSignal(center, band);
                    double evm = dsss ? 100 * System.Math.Sqrt(residual) : 10 * System.Math.Log10(residual);
                    int o = 11 * b;
                    mod[o] = (float)SimulatedIq.OffsetHz(center, band);
                    mod[o + 1] = 0; mod[o + 2] = 0;
                    mod[o + 3] = (float)(10 * System.Math.Log10(residual));
                    mod[o + 4] = 1;
                    mod[o + 5] = (float)(-10 * System.Math.Log10(residual));
                    mod[o + 6] = (float)evm; mod[o + 7] = (float)evm; mod[o + 8] = (float)evm;
                    mod[o + 9] = 0; mod[o + 10] = 0;
                }
            }
            if (sumMw > 0)
            {
                int n = System.Math.Max(TxPowerStartBurst, TxPowerStopBurst) - TxPowerStartBurst + 1;
                tx[72] = 10 * System.Math.Log10(sumMw / System.Math.Min(n, bursts)); tx[73] = peakPsd; tx[74] = peakTotal; tx[75] = peakPsd;
            }
            if (_aborted) return;
            TxPowerResultsTable = tx;
            SemResultsTable = sem;
            NumOfOffset = 0;
            NumOfRealOffset = 0;
            var table = ModScalerReslutsTable ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            table.CopyFrom(mod);
            ModScalerReslutsTable = table;
            SpectralFlatnessV = SpectralFlatnessV ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            // The acquisition spans the bursts' time at the sample rate.
            int points = AcquisitionTime > 0 ? (int)System.Math.Min(4000000, System.Math.Max(Points, System.Math.Ceiling(AcquisitionTime * rate))) : Points;
            float[] iq = SimulatedIq.Samples(CenterFrequency, rate, points);
            var raw = IqRawDataAllVr as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            raw.CopyFrom(iq);
            IqRawDataAllVr = raw;
            var envelope = new float[points];
            for (int k = 0; k < points; k++) envelope[k] = (float)(10 * System.Math.Log10(iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1]) + SimulatedIq.VoltsSqToDbm);
            var env = RfEnvelopeTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            env.CopyFrom(envelope);
            RfEnvelopeTrace = env;
            MaxRfEnvPower = System.Math.Pow(10, (SimulatedIq.BandDbm(CenterFrequency, band) - 30) / 10);
            SampleInterval = Actual_SampleInterval = 1 / rate;
            ActualAcquisitionPoints = points;
            ActualAcqTime = Actual_AcquisitionTime = (double)points / rate;
            ActualIFBw = Actual_IFBW = band;
            CaptureSuccess = true;
            OnCompleted();
        }
    }
}
