// Stand-in for the host platform's measurement engines and signal processing: IbspFFT (BriroDor.MAC). Its execution
// measures the simulated input: the power of each 1 MHz channel around the centre (dBm in single precision), the transmit channel's, the
// half megahertz beyond each of its edges, the spectrum and the envelope (volts squared); no EDR sync word (an unmodulated carrier).
namespace BriroDor.MAC
{
    public class IbspFFT : MacIQMeasBase
    {
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public override void Execute()
        {
            int channels = System.Math.Max(TotalChannel, 1), points = 1001;
            double start = RFCenterFrequency - (channels - 1) / 2.0 * 1e6, rbw = 100e3, toVoltsSq = 10 * System.Math.Log10(1000.0 / 50.0);
            System.Func<double, double, double> band = (f, width) => SimulatedInput.BandPowerDbm(SimulatedInput.SpectrumDbm(f, width, rbw, 101), f, width, rbw, 1.0, width);
            BandPowers = new double[channels];
            for (int i = 0; i < channels; i++) BandPowers[i] = (float)band(start + i * 1e6, 1e6);
            TxRefIndex = System.Math.Min(System.Math.Max((int)System.Math.Round((TxFrequency - start) / 1e6), 0), channels - 1);
            TxRefPower = BandPowers[TxRefIndex];
            double tx = start + TxRefIndex * 1e6;
            Pos500kHzTxPower = band(tx + 0.75e6, 0.5e6);
            Neg500kHzTxPower = band(tx - 0.75e6, 0.5e6);
            BandPowersStartFreq = start - 0.5e6;
            BandPowersStopFreq = start + (channels - 0.5) * 1e6;
            var spectrum = SimulatedInput.SegmentDbm(BandPowersStartFreq, BandPowersStopFreq, rbw, points);
            FftData_MagSqr = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            FftData_MagSqr.Resize(points);
            for (int i = 0; i < points; i++) FftData_MagSqr[i] = (float)System.Math.Pow(10, (spectrum[i] - toVoltsSq) / 10);
            RF_Envelope = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            RF_Envelope.Resize(points);
            for (int i = 0; i < points; i++) RF_Envelope[i] = (float)System.Math.Pow(10, (SimulatedInput.CarrierDbm - toVoltsSq) / 10);
            MaxRfEnvPower = RF_Envelope[0];
            IqRawData = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var sync = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            sync.Resize(1);
            EDRSyncFound = sync;
            base.Execute();
        }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public int AverageCount { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageTypeSelection AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public double BurstFallingEdge { get; set; }
        public BriroDor.MAC.PhysicsEnums.ChannelFilterShapeEnum ChannelFilterShape { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.DetectType DetectType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> EDRSyncFound { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> FftData_MagSqr { get; set; }
        public double FftOverlapFactor { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public double FirstSample { get; set; }
        public double GuardIntervalStart { get; set; }
        public double GuardPosition { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public Agilent.Physics.IFTypes IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double Impedance { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MaxIQPoints { get; set; }
        public double MaxRfEnvPower { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.MeasureMethod MeasMethod { get; set; }
        public double MeasTime { get; set; }
        public double MechAttenuation { get; set; }
        public double Neg500kHzTxPower { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Pos500kHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        public double RFEnvelopeRbw { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RF_Envelope { get; set; }
        public double SampleInterval { get; set; }
        public double StartFrequency { get; set; }
        public int SyncStep { get; set; }
        public BriroDor.MAC.MiscEnums.OnOff TimeCorrections { get; set; }
        public double TimeGuardDelay { get; set; }
        public double TimeOffset { get; set; }
        public int TotalChannel { get; set; }
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public bool UsePreSelector { get; set; }
        public int VideoDecimation { get; set; }
        public BriroDor.MAC.PhysicsEnums.AutoManual VideoDecimationMode { get; set; }
    }
}
