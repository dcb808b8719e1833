// Stand-in for the host platform's measurement engines and signal processing: MonitorSpectrumIFMode (BriroDor.MAC).
// A run sees the simulated input across the span through the resolution bandwidth (trace 0 and the first user
// trace) and gives each detector the level at the centre frequency (the value vector; no lower bars); then Completed.
namespace BriroDor.MAC
{
    public class MonitorSpectrumIFMode : BriroDor.MAC.MacEngineBase, ISAInputOutput
    {
        public void Dispose() { }
        public override void Execute()
        {
            const int points = 1001;
            double rbw = ResolutionBW > 0 ? ResolutionBW : 100e3;
            var spectrum = new BriroDor.GPSA.Spectrum(points);
            spectrum.SetCFSpan(CenterFrequency, Span);
            System.Array.Copy(SimulatedInput.SpectrumDbm(CenterFrequency, Span, rbw, points), spectrum.Y, points);
            double level = SimulatedInput.SegmentDbm(CenterFrequency, CenterFrequency, rbw, 2)[0];
            var vector = new double[7];
            for (int i = 0; i < vector.Length; i++) vector[i] = i < 3 ? level : i < 6 ? double.PositiveInfinity : 0.0;
            if (TraceResults == null || TraceResults.Length < 2) TraceResults = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[2];
            TraceResults[0] = Fill(TraceResults[0], spectrum.Y);
            TraceResults[1] = Fill(TraceResults[1], vector);
            if (UserTraces == null) UserTraces = new[] { new BriroDor.GPSA.UserTrace(1, spectrum, true, null, 1) };
            UserTraces[0].Load(spectrum);
            UserTraces[0].Output = new BriroDor.GPSA.TimePlots(spectrum);
            OnCompleted();
        }
        private static Agilent.Common.MemoryManager.ArraySegmentEx<float> Fill(Agilent.Common.MemoryManager.ArraySegmentEx<float> trace, double[] values)
        {
            trace = trace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            trace.Resize(values.Length);
            for (int i = 0; i < values.Length; i++) trace[i] = (float)values[i];
            return trace;
        }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public bool AD_AudioEnable { get; set; }
        public bool AD_Continuous { get; set; }
        public object AD_DeEmphasis { get; set; }
        public bool AD_DeEmphasisEnable { get; set; }
        public BriroDor.Types.DemodType AD_DemodType { get; set; }
        public double AD_RBW3dB { get; set; }
        public BriroDor.MAC.SweptAcqHandler AcqHandler { get; set; } = new BriroDor.MAC.SweptAcqHandler();
        public BriroDor.MAC.IAmpcorGroupHandler[] AmpcorGroupHandler { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double CenterFrequency { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector2Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode Detector3Mode { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public BriroDor.Types.EmcStandard EmcStandard { get; set; }
        public double FFTSpectrumRBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode IFFFTDetectorMode { get; set; }
        public int MeasRepeatCount { get; set; }
        public bool MeasurementContinuousMode { get; set; }
        public double MechanicalAttenuation { get; set; }
        public bool NoiseCorrections { get; set; }
        public int NumDetectors { get; set; }
        public int PhaseNoiseOpt { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool Profiling { get; set; }
        public object RFPresel_BandLock { get; set; }
        public double RFPresel_FilterTuningFrequency { get; set; }
        public double ResolutionBW { get; set; }
        public double ResolutionBW3dB { get; set; }
        public string ResolutionBWType { get; set; }
        public BriroDor.MAC.SAInputOutputProperties SAInputOutputs { get; set; } = new BriroDor.MAC.SAInputOutputProperties();
        public CopyFromSystemOnSetupType CopyFromSystemOnSetup { get; set; }
        public bool SetupOnly { get; set; }
        public int SimultaneousTraces { get; set; }
        public double Span { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] TraceResults { get; set; }
        public double UncompensatedRBW { get; set; }
        public bool UsePrefilter { get; set; }
        public BriroDor.GPSA.UserTrace[] UserTraces { get; set; }
        public object VbwAvgType { get; set; }
        public object VbwAvgType2 { get; set; }
        public object VbwAvgType3 { get; set; }
        public double VideoBW { get; set; }
        public double VideoBW2 { get; set; }
        public double VideoBW3 { get; set; }
    }
}
