// Stand-in for the host platform's measurement engines and signal processing: EVMDigitalVideoMac (BriroDor.MAC), the
// DVB-T modulation analysis engine. A plain stand-in: it demodulates nothing; it fills what the measurement reads with
// what an ideal DVB-T signal of the configured FFT size, constellation and bandwidth gives (a flat channel, pilots at
// 4/3 on every twelfth carrier, shifted by three each symbol, and at both band edges, TPS carriers at +-1, the data
// cells on the square constellation), with the noise of the simulated carrier's modulation error ratio in the band
// added to the cells, the carrier's frequency error, no bit errors, and the spectrum of the simulated input.
namespace BriroDor.MAC
{
    public class EVMDigitalVideoMac : MacIQMeasBase
    {
        public override void Execute()
        {
            double center = RFCenterFrequency > 0 ? RFCenterFrequency : CenterFrequency;
            double bandwidth = DvbSystemBandwidth > 1e5 ? DvbSystemBandwidth : 8e6;
            int fft = DvbMode > 0 ? DvbMode : 2048, carriers = fft * 213 / 256 + 1, symbols = System.Math.Max(DvbNumDemodSymbols, 1);
            int order = DvbModulationType == 2 ? 8 : DvbModulationType == 1 ? 4 : 2, bits = 2 * (int)System.Math.Round(System.Math.Log(order, 2));
            DvbCarrierSpacing = bandwidth * 8 / 7 / fft;
            DvbSamplingFrequency = (float)(bandwidth * 8 / 7);
            double mer = IdealModulation.MerDb(center, carriers * DvbCarrierSpacing), evm = IdealModulation.EvmPercent(mer);
            DvbMER = DvbSNR = MERvsData = MERvsPilot = MERvsTPS = mer;
            DvbEVM = EVMvsData = EVMvsPilot = EVMvsTPS = evm;
            DvbPJ = IdealModulation.PhaseErrorDeg(mer);
            DvbFrequencyError = IdealModulation.FrequencyErrorHz(center);
            ClockError = DvbQE = DvbAI = DvbAIdB = DvbTPSPowerRatio = DvbDataPowerRatio = 0;
            DvbCS = -IdealModulation.NoOffsetDb;
            // The cells: the reference of each carrier of each symbol, and the same with the noise added.
            var reference = new float[2 * carriers * symbols];
            var measured = new float[reference.Length];
            var noise = new System.Random(1);
            double sigma = System.Math.Pow(10, -mer / 20) / System.Math.Sqrt(2), scale = System.Math.Sqrt(2.0 * (order * order - 1) / 3);
            int dataCells = 0;
            DvbPeakEVMValuesV = new float[symbols];
            DvbPeakEVMCarrierValuesV = new float[symbols];
            for (int l = 0; l < symbols; l++)
                for (int k = 0; k < carriers; k++)
                {
                    int n = 2 * (l * carriers + k);
                    if (k == 0 || k == carriers - 1 || k % 12 == 3 * (l % 4))
                        reference[n] = (k * 7 + l) % 3 == 0 ? -4f / 3 : 4f / 3;
                    else if (k % 100 == 50)
                        reference[n] = l % 2 == 0 ? 1f : -1f;
                    else
                    {
                        reference[n] = (float)((2 * ((k * 5 + l) % order) - order + 1) / scale);
                        reference[n + 1] = (float)((2 * ((k * 3 + l * 7) % order) - order + 1) / scale);
                        dataCells++;
                    }
                    double u = 1 - noise.NextDouble(), v = noise.NextDouble(), r = sigma * System.Math.Sqrt(-2 * System.Math.Log(u));
                    measured[n] = reference[n] + (float)(r * System.Math.Cos(2 * System.Math.PI * v));
                    measured[n + 1] = reference[n + 1] + (float)(r * System.Math.Sin(2 * System.Math.PI * v));
                    double error = 100 * System.Math.Sqrt(System.Math.Pow(measured[n] - reference[n], 2) + System.Math.Pow(measured[n + 1] - reference[n + 1], 2));
                    if (error > DvbPeakEVMValuesV[l]) { DvbPeakEVMValuesV[l] = (float)error; DvbPeakEVMCarrierValuesV[l] = k; }
                }
            DvbReferenceV = IdealModulation.Segment(DvbReferenceV, reference);
            DvbMeasuredV = IdealModulation.Segment(DvbMeasuredV, measured);
            DvbCentralCarrierV = new float[2 * symbols];
            for (int l = 0; l < symbols; l++)
            {
                DvbCentralCarrierV[2 * l] = measured[2 * (l * carriers + carriers / 2)];
                DvbCentralCarrierV[2 * l + 1] = measured[2 * (l * carriers + carriers / 2) + 1];
            }
            DvbMERvsCarrier = IdealModulation.Filled(DvbMERvsCarrier, carriers, mer);
            MERvsCarrierOneSym = IdealModulation.Filled(MERvsCarrierOneSym, carriers, mer);
            // A flat channel: unit response at every carrier, one path in the impulse response over the noise.
            var response = new float[2 * carriers];
            for (int k = 0; k < carriers; k++) response[2 * k] = 1;
            DvbEQV = IdealModulation.Segment(DvbEQV, response);
            var impulse = new float[2 * fft];
            for (int i = 0; i < fft; i++) impulse[2 * i] = i == 0 ? 1f : (float)System.Math.Pow(10, -mer / 20);
            DvbImpulseResponseV = IdealModulation.Segment(DvbImpulseResponseV, impulse);
            // The spectrum of the input over 10 MHz and more, a bin a carrier spacing wide, in squared volts (10 dB below dBm).
            int bins = (int)(10e6 / DvbCarrierSpacing) + 2;
            DvbSpectrumRBW = DvbCarrierSpacing;
            double[] spectrum = SimulatedInput.SpectrumDbm(center, DvbCarrierSpacing * (bins - 1), DvbCarrierSpacing, bins);
            var squaredVolts = new float[bins];
            for (int i = 0; i < bins; i++) squaredVolts[i] = (float)System.Math.Pow(10, (spectrum[i] - 10) / 10);
            DvbSpectrumV = IdealModulation.Segment(DvbSpectrumV, squaredVolts);
            // No bit errors: every bit the data cells carry, before and after the inner code, and every packet, is good.
            double codeRate = Rate(DvbHPCodeRate);
            DvbHPTotalNumbeforeViterbi = (double)dataCells * bits;
            DvbHPTotalNumbeforeRS = DvbHPTotalNumbeforeViterbi * codeRate;
            bool hierarchical = DvbTransmissionType == "Hierarchical";
            DvbLPTotalNumbeforeViterbi = hierarchical ? DvbHPTotalNumbeforeViterbi : 0;
            DvbLPTotalNumbeforeRS = hierarchical ? DvbLPTotalNumbeforeViterbi * Rate(DvbLPCodeRate) : 0;
            DvbHPErrNumbeforeViterbi = DvbHPErrNumbeforeRS = DvbHPErrNumafterRS = DvbHPErrPacketafterRS = 0;
            DvbLPErrNumbeforeViterbi = DvbLPErrNumbeforeRS = DvbLPErrNumafterRS = DvbLPErrPacketafterRS = 0;
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.ScaledPeak(IdealModulation.PskSymbols(1024, 4), IdealModulation.PowerDbm(center, carriers * DvbCarrierSpacing)));
            OnCompleted();
        }

        // A code rate given as "n/d".
        static double Rate(string rate)
        {
            var parts = (rate ?? "").Split('/');
            return parts.Length == 2 && double.TryParse(parts[0], out double n) && double.TryParse(parts[1], out double d) && d > 0 ? n / d : 1;
        }

        public void Dispose() { }
        public void SaveCaptureResults(object iqDataTable) { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AnalysisSymIndex { get; set; }
        public bool AutoTuneFlag { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double ClockError { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public double DvbAI { get; set; }
        public double DvbAIdB { get; set; }
        public int DvbAlpha { get; set; }
        public double DvbCS { get; set; }
        public double DvbCarrierSpacing { get; set; }
        public float[] DvbCellIDRawData { get; set; }
        public float[] DvbCentralCarrierV { get; set; }
        public double DvbDataPowerRatio { get; set; }
        public bool DvbDoBlindEQFlag { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbEQV { get; set; }
        public double DvbEVM { get; set; }
        public string DvbEVMType { get; set; }
        public double DvbFrequencyError { get; set; }
        public int DvbGuardInterval { get; set; }
        public string DvbHPCodeRate { get; set; }
        public double DvbHPErrNumafterRS { get; set; }
        public double DvbHPErrNumbeforeRS { get; set; }
        public double DvbHPErrNumbeforeViterbi { get; set; }
        public double DvbHPErrPacketafterRS { get; set; }
        public double DvbHPTotalNumbeforeRS { get; set; }
        public double DvbHPTotalNumbeforeViterbi { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbImpulseResponseV { get; set; }
        public string DvbInnerInterleaver { get; set; }
        public string DvbLPCodeRate { get; set; }
        public double DvbLPErrNumafterRS { get; set; }
        public double DvbLPErrNumbeforeRS { get; set; }
        public double DvbLPErrNumbeforeViterbi { get; set; }
        public double DvbLPErrPacketafterRS { get; set; }
        public double DvbLPTotalNumbeforeRS { get; set; }
        public double DvbLPTotalNumbeforeViterbi { get; set; }
        public double DvbMER { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbMERvsCarrier { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbMeasuredV { get; set; }
        public bool DvbMirrorSpectrumFlag { get; set; }
        public int DvbMode { get; set; }
        public int DvbModulationType { get; set; }
        public bool DvbNullPacketFlag { get; set; }
        public int DvbNumDemodSymbols { get; set; }
        public bool DvbOutofBandFilteringFlag { get; set; }
        public double DvbPJ { get; set; }
        public float[] DvbPeakEVMCarrierValuesV { get; set; }
        public float[] DvbPeakEVMValuesV { get; set; }
        public double DvbQE { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbReferenceV { get; set; }
        public double DvbSNR { get; set; }
        public float DvbSampleClockAdjust { get; set; }
        public bool DvbSampleClockAdjustState { get; set; }
        public float DvbSamplingFrequency { get; set; }
        public double DvbSpectrumRBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DvbSpectrumV { get; set; }
        public int DvbStd { get; set; }
        public int DvbSystemBandwidth { get; set; }
        public double DvbTPSPowerRatio { get; set; }
        public float[] DvbTPSbits { get; set; }
        public string DvbTransmissionType { get; set; }
        public double EVMvsData { get; set; }
        public double EVMvsPilot { get; set; }
        public double EVMvsTPS { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public object LOMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MERvsCarrierOneSym { get; set; }
        public double MERvsData { get; set; }
        public double MERvsPilot { get; set; }
        public double MERvsTPS { get; set; }
        public double PreFilterBW { get; set; }
        public double SymTimeAdj { get; set; }
        public bool TPSState { get; set; }
        public double TriggerHoldoff { get; set; }
        public bool TriggerHoldoffMode { get; set; }
        public bool TrkAmp { get; set; }
        public bool TrkPhase { get; set; }
        public bool TrkTiming { get; set; }
    }
}
