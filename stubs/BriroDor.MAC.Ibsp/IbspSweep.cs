// Stand-in for the host platform's measurement engines and signal processing: IbspSweep (BriroDor.MAC.Ibsp). Its
// execution measures the simulated input in zero span in the 1 MHz channel it is given (the channels run up from the
// start frequency, the first 100 kHz step of the first channel, 450 kHz below its centre): the channel's power (dBm in
// single precision) among the channels', the transmit channel's and the half megahertz beyond each of its edges, the
// spectrum (volts squared) and the channel's envelope (dBm).
namespace BriroDor.MAC.Ibsp
{
    public class IbspSweep : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            int channels = System.Math.Max(TotalChannel, 1), points = System.Math.Max(DataAmount, 2);
            double rbw = ResolutionBW > 0 ? ResolutionBW : 100e3, first = StartFrequency + 0.45e6, toVoltsSq = global::BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInput();
            System.Func<double, double, double> band = (f, width) => global::BriroDor.MAC.SimulatedInput.BandPowerDbm(global::BriroDor.MAC.SimulatedInput.SpectrumDbm(f, width, rbw, 101), f, width, rbw, 1.0, width);
            if (BandPowers == null || BandPowers.Length != channels) BandPowers = new double[channels];
            int index = System.Math.Min(System.Math.Max(IndexToExecute, 0), channels - 1);
            BandPowers[index] = (float)band(first + index * 1e6, 1e6);
            TxRefIndex = System.Math.Min(System.Math.Max((int)System.Math.Round((TxFrequency - first) / 1e6), 0), channels - 1);
            TxRefPower = BandPowers[TxRefIndex];
            double tx = first + TxRefIndex * 1e6;
            Pos500kHzTxPower = band(tx + 0.75e6, 0.5e6);
            Neg500kHzTxPower = band(tx - 0.75e6, 0.5e6);
            BandPowersStartFreq = first - 0.5e6;
            BandPowersStopFreq = first + (channels - 0.5) * 1e6;
            var spectrum = global::BriroDor.MAC.SimulatedInput.SegmentDbm(BandPowersStartFreq, BandPowersStopFreq, rbw, 1001);
            SpecTraceOut = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            SpecTraceOut.Resize(spectrum.Length);
            for (int i = 0; i < spectrum.Length; i++) SpecTraceOut[i] = (float)System.Math.Pow(10, (spectrum[i] - toVoltsSq) / 10);
            IQ_Data_dBm.Resize(points);
            for (int i = 0; i < points; i++) IQ_Data_dBm[i] = (float)BandPowers[index];
            MaxRfEnvPower = System.Math.Pow(10, (BandPowers[index] - 10) / 10);
            base.Execute();
        }
        public void Dispose() { }
        public void Initialize() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public int AverageCount { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageModeSelection AverageMode { get; set; }
        public int AverageNumber { get; set; }
        public BriroDor.Instrument.Shared.IbspEnums.AverageTypeSelection AverageType { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public int DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.DetectorMode DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public double FrameTriggerOffsetOnce { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public object GateControl { get; set; }
        public double GateDelay { get; set; }
        public BriroDor.MAC.PhysicsEnums.PhysicsGateDelayCompensation GateDelayCompensation { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public double GateLength { get; set; }
        public double GateLevel { get; set; }
        public BriroDor.MAC.PhysicsEnums.GatePolarity GatePolarity { get; set; }
        public BriroDor.MAC.PhysicsEnums.GateSource GateSource { get; set; }
        public bool GateState { get; set; }
        public bool GateView { get; set; }
        public double GateViewSweepTime { get; set; }
        public bool IFGain { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_dBm { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int IndexToExecute { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxHoldNum { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechanicalAttenuation { get; set; }
        public double Neg500kHzTxPower { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double Pos500kHzTxPower { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public int Span { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SpecTraceOut { get; set; }
        public double StartFrequency { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public int TotalChannel { get; set; }
        public double TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public double VideoBW { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool ZeroSpanTrigDelayCompensation { get; set; }
    }
}
