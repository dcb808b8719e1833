// Stand-in for the host platform's measurement engines and signal processing: DigitalDemod (BriroDor.MAC), the
// digital demodulator. A plain stand-in: it acquires the simulated input at its centre frequency across its IF
// bandwidth (the IQ samples, from which the measurement computes the power) and fills the outputs of an ideal
// signal of the configured format: no modulation error beyond the noise of the band, the carrier's offset as
// the frequency error, the burst and sync word found; then raises Completed.
namespace BriroDor.MAC
{
    public class DigitalDemod : MacIQMeasBase
    {
        public object Dispose() { return default; }
        public void SaveCaptureResults(object iqDataTable) { }
        public string ASKEncoding { get; set; }
        public int AccumulationCount { get; set; }
        public BriroDor.MAC.AccumulationMode AccumulationMode { get; set; }
        public int AccumulationPeriod { get; set; }
        public int ActualAcquisitedPoints { get; set; }
        public double ActualAquisitionTime { get; set; }
        public double ActualIfBW { get; set; }
        public int ActualResultLengthInSymbol { get; set; }
        public double ActualSampleInterval { get; set; }
        public double ActualSamplingFrequency { get; set; }
        public float Alpha { get; set; }
        public bool AutoDetectCpmHIndices { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public int BurstEndIndex { get; set; }
        public bool BurstFound { get; set; }
        public float BurstSearchThreshold { get; set; }
        public int BurstStartIndex { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public double CarrierFrequencyOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ChannelFrequencyResponseV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double ClockAdjustInSymbol { get; set; }
        public double ClockErrorInHz { get; set; }
        public int CodeWordLength { get; set; }
        public bool CompensateDroop { get; set; }
        public bool CompensateIqOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CompensatedMeasuredV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool CoupleSPStoGainImbQuadSkew { get; set; }
        public int CpmHIndices { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CustomApskInitialPhasePerRingV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int CustomApskNumRings { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CustomApskNumStatesPerRingV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CustomApskRelRingMagnitudesV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DecodeBitsV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool DoSpectrumCalculation { get; set; }
        public double DroopRate { get; set; }
        public float EqualizerAdaptationConstant { get; set; }
        public bool EqualizerHoldOnOff { get; set; }
        public int EqualizerLengthInSymbol { get; set; }
        public bool EqualizerOnOff { get; set; }
        public bool EqualizerReset { get; set; }
        public double[] EqualizerV { get; set; } = new double[0];
        public string ErrorVectorSpectrumWindowType { get; set; }
        public double EstimatedCarrierAmplitude { get; set; }
        public int EvmCalcEndIndex { get; set; }
        public int EvmCalcStartIndex { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public string FlexModulationFormat { get; set; }
        public double FrequencyDeviation { get; set; }
        public double FskAveragedEnvelope { get; set; }
        public double FskDevOffsetPeak { get; set; }
        public double FskDevOffsetRms { get; set; }
        public double FskZeroCrossErrorPeak { get; set; }
        public double FskZeroCrossErrorRms { get; set; }
        public double GainImbalance { get; set; }
        public double HwSettlingTime { get; set; }
        public double IFGain { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public double IQOffset { get; set; }
        public float IfFilterBandwidth { get; set; }
        public bool InsufficientInputData { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double IqRawSpectrumEnbw { get; set; }
        public double IqRawSpectrumRbw { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double IqRotationInRadians { get; set; }
        public bool IsAntiAliasingFilterOn { get; set; }
        public bool IsDecodePacketFailed { get; set; }
        public bool IsEvmRefPowerAsRMS { get; set; }
        public bool IsIfFilterOn { get; set; }
        public bool IsLeastSignificantBitFirst { get; set; }
        public bool IsOutputFMVectors { get; set; }
        public bool IsSpectralInversionOn { get; set; }
        public bool IsUseClientCodeWords { get; set; }
        public object LOMode { get; set; }
        public bool LowSNREnhancementFlag { get; set; }
        public int MaxBurstLengthSymbols { get; set; }
        public int MaxNumberOfSymbols { get; set; }
        public string MeasFilterType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MeasSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int MinBurstLengthSymbols { get; set; }
        public double ModulationDepthResult { get; set; }
        public double NinetyFifthPercentileEVM { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedMeasSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedMeasV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedRefSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> NormalizedRefV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double OffsetPeakEvm { get; set; }
        public double OffsetPeakEvmPos { get; set; }
        public double OffsetRmsEvm { get; set; }
        public double PeakEvm { get; set; }
        public double PeakEvmPos { get; set; }
        public double PeakMagError { get; set; }
        public double PeakMagErrorPos { get; set; }
        public double PeakPhaseError { get; set; }
        public double PeakPhaseErrorPos { get; set; }
        public double PilotLevel { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double QuadError { get; set; }
        public float RefAskModulationDepth { get; set; }
        public string RefFilterType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RefSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ReferenceV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object Res_CPM_H_Indices { get; set; }
        public int ResultLengthInSymbol { get; set; }
        public double Rho { get; set; }
        public double RmsEvm { get; set; }
        public double RmsFreqError { get; set; }
        public double RmsMagError { get; set; }
        public double RmsPhaseError { get; set; }
        public double SNR { get; set; }
        public double SampleInterval { get; set; }
        public int SampleTime { get; set; }
        public int SamplesPerSymbol { get; set; }
        public object SettingsValidityStatus { get; set; }
        public string StandardSetup { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> StateCodeWordBitV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolDecisionPointV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolErrorTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolEvmSpectrumRbw { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolEvmSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolEvmTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolMagErrorTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int[] SymbolNormalizationV { get; set; } = new int[0];
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolNormalizedEvmSpectrumV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolOffsetDecisionPointV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPhaseErrorTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double SymbolRate { get; set; }
        public int SyncMode { get; set; }
        public double SyncSearchSymbolOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SyncWordBitV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool SyncWordFound { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> UserDefinedMeasFilterV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> UserDefinedRefFilterV { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();

        private static Agilent.Common.MemoryManager.ArraySegmentEx<float> Segment(float[] values) { var segment = new Agilent.Common.MemoryManager.ArraySegmentEx<float>(); segment.CopyFrom(values); return segment; }
        private volatile bool _aborted;
        // Setup settles the sampling: 1.25 times the IF bandwidth.
        public override void Setup() { _aborted = false; SampleInterval = 1 / (1.25 * Band); }
        private double Band => IFBW > 0 ? IFBW : (SymbolRate > 0 ? SymbolRate * 1.5 : 1e6);
        public override void Abort() { _aborted = true; }

        public override void Execute()
        {
            _aborted = false;
            double band = Band;
            double rate = band * 1.25;
            int symbols = ResultLengthInSymbol > 0 ? System.Math.Min(ResultLengthInSymbol, 10000) : 100;
            double perSymbol = SymbolRate > 0 ? rate / SymbolRate : 1;
            int points = System.Math.Max(symbols, (int)System.Math.Ceiling(symbols * perSymbol));
            points = System.Math.Min(points, 1000000);
            // The RF centre frequency, where the set-up gave one (an input frequency set), else the centre frequency.
            double center = RFCenterFrequency > 0 ? RFCenterFrequency : CenterFrequency;
            float[] iq = SimulatedIq.Samples(center, rate, points);
            IqRawData.CopyFrom(iq);
            double residual = SimulatedIq.NoiseToSignal(center, band);
            double evm = 100 * System.Math.Sqrt(residual);
            RmsEvm = evm; PeakEvm = evm; RmsMagError = evm / System.Math.Sqrt(2); PeakMagError = RmsMagError;
            RmsPhaseError = evm / System.Math.Sqrt(2) * 180 / (100 * System.Math.PI); PeakPhaseError = RmsPhaseError;
            OffsetRmsEvm = evm; OffsetPeakEvm = evm;
            RmsFreqError = SimulatedIq.OffsetHz(center, band);
            SNR = -10 * System.Math.Log10(residual);
            Rho = 1 / (1 + residual);
            IQOffset = 10 * System.Math.Log10(residual);
            ClockErrorInHz = 0; QuadError = 0; GainImbalance = 0; DroopRate = 0;
            BurstFound = true; SyncWordFound = true; InsufficientInputData = false;
            BurstStartIndex = 0; BurstEndIndex = points - 1; EvmCalcStartIndex = 0; EvmCalcEndIndex = points - 1;
            ActualIfBW = band; ActualSamplingFrequency = rate; ActualSampleInterval = SampleInterval = 1 / rate;
            ActualAcquisitedPoints = points; ActualAquisitionTime = points / rate; ActualResultLengthInSymbol = symbols;
            // The measured and reference symbols of an ideal signal coincide: the acquired tone's symbols normalised to unit power.
            var symbolsIq = new float[2 * symbols];
            double scale = 0;
            for (int k = 0; k < points; k++) scale += iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1];
            scale = scale > 0 ? System.Math.Sqrt(points / scale) : 0;
            for (int k = 0; k < symbols; k++)
            {
                int at = System.Math.Min(points - 1, (int)(k * perSymbol));
                symbolsIq[2 * k] = (float)(iq[2 * at] * scale); symbolsIq[2 * k + 1] = (float)(iq[2 * at + 1] * scale);
            }
            NormalizedMeasV.CopyFrom(symbolsIq);
            NormalizedRefV.CopyFrom(symbolsIq);
            SymbolDecisionPointV.CopyFrom(symbolsIq);
            // The measured and reference traces at the measurement's points per symbol (the same for an ideal signal).
            int sps = System.Math.Max(1, SamplesPerSymbol);
            int tracePoints = (symbols - 1) * sps + 1;
            var traceIq = new float[2 * tracePoints];
            for (int j = 0; j < tracePoints; j++)
            {
                int at = System.Math.Min(points - 1, (int)(j * perSymbol / sps));
                traceIq[2 * j] = (float)(iq[2 * at] * scale); traceIq[2 * j + 1] = (float)(iq[2 * at + 1] * scale);
            }
            CompensatedMeasuredV = Segment(traceIq);
            ReferenceV = Segment(traceIq);
            var zeros = new float[symbols];
            SymbolErrorTrace.CopyFrom(zeros);
            SymbolMagErrorTrace.CopyFrom(zeros);
            SymbolPhaseErrorTrace = Segment(zeros);
            SymbolEvmTrace = Segment(zeros);
            if (_aborted) return;
            OnCompleted();
        }
    }
}
