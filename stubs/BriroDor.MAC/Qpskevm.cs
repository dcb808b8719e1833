// Stand-in for the host platform's measurement engines and signal processing: Qpskevm (BriroDor.MAC), the
// QPSK EVM demodulator. A plain stand-in: it demodulates nothing; it fills what the measurement reads with what
// an ideal QPSK signal of the configured length gives (decision points, no error), and the frequency error
// of the simulated carrier against the tuned frequency.
namespace BriroDor.MAC
{
    public class Qpskevm : BriroDor.MAC.MacEngineBase
    {
        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            int symbols = System.Math.Max(ResultLengthInSymbol, 1), sps = System.Math.Max(SamplesPerSymbol, 1);
            float[] points = IdealModulation.PskSymbols(symbols, 4);
            DecisionPoints = IdealModulation.Segment(DecisionPoints, points);
            float[] samples = IdealModulation.Oversampled(points, sps);
            CompensatedMeasured = IdealModulation.Segment(CompensatedMeasured, samples);
            IqRawData = IdealModulation.Scaled(samples, IdealModulation.PowerDbm(CenterFrequency, SymbolRate * (1 + Alpha)));
            SymbolEvmTrace = IdealModulation.Zeros(SymbolEvmTrace, symbols * sps);
            MagErrorTrace = IdealModulation.Zeros(MagErrorTrace, symbols * sps);
            PhaseErrorTrace = IdealModulation.Zeros(PhaseErrorTrace, symbols * sps);
            SampleRate = SymbolRate * sps;
            SampleTime = SampleRate > 0 ? 1.0 / SampleRate : 0;
            AcquisitedPoints = symbols * sps;
            RmsEvm = PeakEvm = RmsMagError = RmsPhaseError = 0;
            IQOffset = IdealModulation.NoOffsetDb;
            RmsFreqError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            OnCompleted();
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public int AcquisitedPoints { get; set; }
        public int AcquisitionPoints { get; set; }
        public double AcquisitionTime { get; set; }
        public float Alpha { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public int CDMA1XEVDO_PreDefinedIntervalOffset_Length { get; set; }
        public int CDMA1XEVDO_PreDefinedIntervalOffset_Start { get; set; }
        public int CodeWordLength { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CompensatedMeasured { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> DecisionPoints { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EvdoMode { get; set; }
        public bool ExceedMaxPoints { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public string FlexModulationFormat { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IQOffset { get; set; }
        public float[] IqRawData { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> MagErrorTrace { get; set; }
        public int MaxAcqPoints { get; set; }
        public string MeasFilterType { get; set; }
        public double MechAttenuation { get; set; }
        public double PeakEvm { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> PhaseErrorTrace { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool QPSKEvmResultIQOffset { get; set; }
        public string RefFilterType { get; set; }
        public int ResultLengthInSymbol { get; set; }
        public double RmsEvm { get; set; }
        public double RmsFreqError { get; set; }
        public double RmsMagError { get; set; }
        public double RmsPhaseError { get; set; }
        public double SampleRate { get; set; }
        public double SampleTime { get; set; }
        public int SamplesPerSymbol { get; set; }
        public BriroDor.MAC.QpskEvmEnum.SpectralInversionType SpectralInversionFlag { get; set; }
        public string StandardSetup { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolEvmTrace { get; set; }
        public float SymbolRate { get; set; }
        public int SyncMode { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
