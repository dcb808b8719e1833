// Stand-in for the host platform's data model: BTAcpSweep (Keysight.SA.Data). Its execution measures the simulated
// input in zero span at each 1 MHz channel from the start frequency (the first 100 kHz step of the first channel, 450 kHz
// below its centre): the channel powers (dBm, in single precision like the instrument's traces), the transmit channel's
// and the channels 1 MHz either side of it, and the envelope of the transmit channel.
namespace Keysight.SA.Data
{
    public class BTAcpSweep : global::BriroDor.MAC.MacEngineBase
    {
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public override void Execute()
        {
            int channels = System.Math.Max(System.Convert.ToInt32(TotalChannel ?? 1), 1), points = System.Math.Max(System.Convert.ToInt32(DataAmount ?? 1001), 2);
            double start = System.Convert.ToDouble(StartFrequency ?? 0.0), tx = System.Convert.ToDouble(TxFrequency ?? start), rbw = ResolutionBW > 0 ? ResolutionBW : 1e6;
            System.Func<double, double> band = f => (float)global::BriroDor.MAC.SimulatedInput.BandPowerDbm(global::BriroDor.MAC.SimulatedInput.SpectrumDbm(f, 1e6, rbw, 101), f, 1e6, rbw, 1.0, 1e6);
            BandPowers = new double[channels];
            for (int i = 0; i < channels; i++) BandPowers[i] = band(start + 0.45e6 + i * 1e6);
            TxRefIndex = System.Math.Min(System.Math.Max((int)System.Math.Round((tx - start - 0.45e6) / 1e6), 0), channels - 1);
            TxRefPower = BandPowers[TxRefIndex];
            Pos1MHzTxPower = band(start + 0.45e6 + (TxRefIndex + 1) * 1e6);
            Neg1MHzTxPower = band(start + 0.45e6 + (TxRefIndex - 1) * 1e6);
            BandPowersStartFreq = start + 0.45e6;
            BandPowersStopFreq = start + 0.45e6 + (channels - 1) * 1e6;
            IQ_Data_dBm.Resize(points);
            for (int i = 0; i < points; i++) IQ_Data_dBm[i] = (float)TxRefPower;
            MaxRfEnvPower = System.Math.Pow(10, (TxRefPower - 10) / 10);
            base.Execute();
        }
        public global::BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public object AverageType { get; set; }
        public object Average_State { get; set; }
        public double[] BandPowers { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double BandPowersStopFreq { get; set; }
        public global::BriroDor.MAC.BTAcpEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public object DataAmount { get; set; }
        public string DataSourceLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public object DetectorMode { get; set; }
        public double ElectricalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public double FrameTriggerOffsetOnce { get; set; }
        public object FrameTriggerPeriod { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public object GateControl { get; set; }
        public double GateDelay { get; set; }
        public object GateDelayCompensation { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public double GateLength { get; set; }
        public object GateLevel { get; set; }
        public object GatePolarity { get; set; }
        public object GateSource { get; set; }
        public bool GateState { get; set; }
        public bool GateView { get; set; }
        public double GateViewSweepTime { get; set; }
        public bool IFGain { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_dBm { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int IndexToExecute { get; set; }
        public object LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public global::BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxHoldNum { get; set; }
        public double MaxRfEnvPower { get; set; }
        public double MechanicalAttenuation { get; set; }
        public double Neg1MHzTxPower { get; set; }
        public object PlatformDatabase { get; set; }
        public double Pos1MHzTxPower { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public int Span { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> SpecTraceOut { get; set; }
        public object StartFrequency { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public double SweepTime { get; set; }
        public object TotalChannel { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public object TxFrequency { get; set; }
        public int TxRefIndex { get; set; }
        public double TxRefPower { get; set; }
        public object VideoBW { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool ZeroSpanTrigDelayCompensation { get; set; }
    }
}
