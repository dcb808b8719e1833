// Stand-in for the host platform's data model: IbemSweep (BriroDor.Types), the in-band emission swept engine. Its
// execution measures the simulated input in the 1 MHz channel it is given (the channels run up from its start
// frequency): the channel's power (dBm in single precision) among the channels', the transmit channel's (the one holding the transmit
// frequency), the channels 1 MHz either side of the transmit frequency, the spectrum (volts squared) and the
// channel's envelope (dBm).
namespace BriroDor.Types
{
    public class IbemSweep : global::BriroDor.MAC.MacEngineBase
    {
        public int IndexToExecute { get; set; }
        public int TotalChannel { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ZeroSpanTrace { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public double GateViewSweepTime { get; set; }
        public double TxFrequency { get; set; }
        public double StartFrequency { get; set; }
        public int Span { get; set; }
        public double SweepTime { get; set; }
        public int DataAmount { get; set; }
        public double ResolutionBW { get; set; }
        public string ResolutionBWType { get; set; }
        public object DetectorMode { get; set; }
        public double VideoBW { get; set; }
        public int MaxHoldNum { get; set; }
        public object AverageType { get; set; }
        public object LOMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double MechanicalAttenuation { get; set; }
        public bool ElectricalAttenuationBypass { get; set; }
        public double ElectricalAttenuation { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object PreAmpMode { get; set; }
        public double AmplitudeAdjustment { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public bool IFGain { get; set; }
        public bool GateView { get; set; }
        public bool GateState { get; set; }
        public double GateDelay { get; set; }
        public double GateLength { get; set; }
        public double GateHoldoff { get; set; }
        public bool GateHoldoffAuto { get; set; }
        public object GateDelayCompensation { get; set; }
        public object GateSource { get; set; }
        public double GateLevel { get; set; }
        public object FrameTriggerSyncSource { get; set; }
        public double FrameTriggerPeriod { get; set; }
        public object FrameTriggerOffsetOnce { get; set; }
        public object GateControl { get; set; }
        public object GatePolarity { get; set; }
        public object DataSourceSimulationType { get; set; }
        public string DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public bool ZeroSpanTrigDelayCompensation { get; set; }
        public double[] BandPowers { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_dBm { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Common.MemoryManager.ArraySegmentEx<float> SpecTraceOut { get; set; }
        public double BandPowersStopFreq { get; set; }
        public double BandPowersStartFreq { get; set; }
        public double TxRefPower { get; set; }
        public double Pos1MHzTxPower { get; set; }
        public double Neg1MHzTxPower { get; set; }
        public int TxRefIndex { get; set; }
        public double MaxRfEnvPower { get; set; }
        public global::BriroDor.MAC.IbemEnums.ErrorStatus BluetoothResult_ErrorStatus { get; set; }
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public override void Execute()
        {
            int channels = System.Math.Max(TotalChannel, 1), points = 1001;
            double rbw = 100e3, toVoltsSq = 10 * System.Math.Log10(1000.0 / 50.0);
            System.Func<double, double> band = f => global::BriroDor.MAC.SimulatedInput.BandPowerDbm(global::BriroDor.MAC.SimulatedInput.SpectrumDbm(f, 1e6, rbw, 101), f, 1e6, rbw, 1.0, 1e6);
            if (BandPowers == null || BandPowers.Length != channels) BandPowers = new double[channels];
            int index = System.Math.Min(System.Math.Max(IndexToExecute, 0), channels - 1);
            BandPowers[index] = (float)band(StartFrequency + (index + 0.5) * 1e6);
            TxRefIndex = System.Math.Min(System.Math.Max((int)System.Math.Floor((TxFrequency - StartFrequency) / 1e6), 0), channels - 1);
            TxRefPower = BandPowers[TxRefIndex];
            Pos1MHzTxPower = band(TxFrequency + 1e6);
            Neg1MHzTxPower = band(TxFrequency - 1e6);
            BandPowersStartFreq = StartFrequency;
            BandPowersStopFreq = StartFrequency + channels * 1e6;
            var spectrum = global::BriroDor.MAC.SimulatedInput.SegmentDbm(BandPowersStartFreq, BandPowersStopFreq, rbw, points);
            SpecTraceOut = new global::Common.MemoryManager.ArraySegmentEx<float>();
            SpecTraceOut.Resize(points);
            for (int i = 0; i < points; i++) SpecTraceOut[i] = (float)System.Math.Pow(10, (spectrum[i] - toVoltsSq) / 10);
            IQ_Data_dBm = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            IQ_Data_dBm.Resize(points);
            for (int i = 0; i < points; i++) IQ_Data_dBm[i] = (float)BandPowers[index];
            MaxRfEnvPower = System.Math.Pow(10, (BandPowers[index] - toVoltsSq) / 10);
            base.Execute();
        }
    }
}
