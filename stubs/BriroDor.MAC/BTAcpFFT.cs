// Stand-in for the host platform's measurement engines and signal processing: BTAcpFFT (BriroDor.MAC). Its execution
// measures the simulated input over its IF bandwidth centred on the RF centre: the power of each 1 MHz channel (dBm in
// single precision), the transmit channel's and the channels 1 MHz either side of the transmit frequency, the spectrum
// and the envelope (volts squared, and the envelope in dBm).
namespace BriroDor.MAC
{
    /// <summary>
    /// Lays out max(TotalChannel, 1) channels 1 MHz apart, centred on RFCenterFrequency: 79
    /// channels at 2.441 GHz span 2.402 to 2.480 GHz. TxRefIndex is the channel nearest
    /// TxFrequency, rounded half to even and clamped to the list, so 2.4025 GHz gives 0. The
    /// 1001-point spectrum runs half a channel past each end. dBm becomes volts squared across 50 Ω
    /// by subtracting 10·log10(20) ≈ 13.01 dB, so 1 mW gives 0.05 V². The envelope and IQ_Data_dBm
    /// are flat at TxRefPower, and base.Execute runs last.
    /// </summary>
    public class BTAcpFFT : BriroDor.MAC.MacEngineBase
    {
        public void AddParentArrayManagerObserver(BriroDor.MAC.IArrayManagerObserver observer) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public override void Execute()
        {
            int channels = System.Math.Max(TotalChannel, 1), points = 1001;
            double rbw = 100e3, toVoltsSq = 10 * System.Math.Log10(1000.0 / 50.0), first = RFCenterFrequency - (channels - 1) * 0.5e6;
            System.Func<double, double> band = f => SimulatedInput.BandPowerDbm(SimulatedInput.SpectrumDbm(f, 1e6, rbw, 101), f, 1e6, rbw, 1.0, 1e6);
            BandPowers = new double[channels];
            for (int i = 0; i < channels; i++) BandPowers[i] = (float)band(first + i * 1e6);
            TxRefIndex = System.Math.Min(System.Math.Max((int)System.Math.Round((TxFrequency - first) / 1e6), 0), channels - 1);
            TxRefPower = BandPowers[TxRefIndex];
            Pos1MHzTxPower = (float)band(TxFrequency + 1e6);
            Neg1MHzTxPower = (float)band(TxFrequency - 1e6);
            BandPowersStartFreq = first - 0.5e6;
            BandPowersStopFreq = first + (channels - 0.5) * 1e6;
            var spectrum = SimulatedInput.SegmentDbm(BandPowersStartFreq, BandPowersStopFreq, rbw, points);
            FftData_MagSqr = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            FftData_MagSqr.Resize(points);
            for (int i = 0; i < points; i++) FftData_MagSqr[i] = (float)System.Math.Pow(10, (spectrum[i] - toVoltsSq) / 10);
            RF_Envelope = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            RF_Envelope.Resize(points);
            for (int i = 0; i < points; i++) RF_Envelope[i] = (float)System.Math.Pow(10, (TxRefPower - toVoltsSq) / 10);
            IQ_Data_dBm = new System.Collections.Generic.List<object>();
            for (int i = 0; i < points; i++) IQ_Data_dBm.Add(TxRefPower);
            SampleInterval = AcquisitionTime > 0 ? AcquisitionTime / points : 1e-6;
            MaxRfEnvPower = RF_Envelope[0];
            IqRawData = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            base.Execute();
        }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.MAC.AverageTypeSelection AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public BriroDor.MAC.BTAcpEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.BTAcpEnums.DetectType DetectType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FftData_MagSqr { get; set; }
        public BriroDor.MAC.BTAcpEnums.FftMeasureMethod FftMeasMethod { get; set; }
        public double FftOverlapFactor { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Generic.List<object> IQ_Data_dBm { get; set; }
        public double Impedance { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechAttenuation { get; set; }
        public double Neg1MHzTxPower { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Pos1MHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RF_Envelope { get; set; }
        public double SampleInterval { get; set; }
        public double StartFrequency { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int TotalChannel { get; set; }
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
