// Stand-in for the host platform's measurement engines and signal processing: WlanIbspFFT (BriroDor.MAC). Its execution
// measures the simulated input over the total span from the first acquisition's lower edge: the spectrum at one point a
// resolution bandwidth (dBm), the power of each channel of the channel bandwidth and the total power (dBm).
namespace BriroDor.MAC
{
    public class WlanIbspFFT : BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler FftSpectrumCompleted;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public override void Execute()
        {
            double rbw = ResolutionBW > 0 ? ResolutionBW : 100e3, start = CenterFrequency - IFBW / 2;
            int points = System.Math.Max((int)(TotalSpan / rbw) + 1, 2), channels = System.Math.Max((int)(TotalSpan / ChanBW), 1);
            var spectrum = SimulatedInput.SegmentDbm(start, start + TotalSpan, rbw, points);
            SpecTrace100kHz = new float[points];
            for (int i = 0; i < points; i++) SpecTrace100kHz[i] = (float)spectrum[i];
            ChanPowers = new double[channels];
            for (int i = 0; i < channels; i++) ChanPowers[i] = SimulatedInput.BandPowerDbm(spectrum, start + TotalSpan / 2, TotalSpan, rbw, 1.0, ChanBW, start + (i + 0.5) * ChanBW);
            TotalPower = SimulatedInput.BandPowerDbm(spectrum, start + TotalSpan / 2, TotalSpan, rbw, 1.0, TotalSpan);
            FftSpectrumCompleted?.Invoke(this, System.EventArgs.Empty);
        }
        public int AcquisitionNumber { get; set; }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCounter { get; set; }
        public int AverageNumber { get; set; }
        public bool AverageState { get; set; }
        public BriroDor.MAC.WlanIbspEnums.AverageTypeSelection AverageType { get; set; }
        public double CenterFrequency { get; set; }
        public double ChanBW { get; set; }
        public double[] ChanPowers { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.Types.Detector DetectType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MechAttenuation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public double ResolutionBW { get; set; }
        public float[] SpecTrace100kHz { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public double TotalPower { get; set; }
        public double TotalSpan { get; set; }
        public bool UsePreSelector { get; set; }
        public double VideoBW { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
