// Stand-in for the host platform's measurement engines and signal processing: PAvT (BriroDor.MAC), the
// phase and amplitude vs time engine. It captures the simulated input in the IF bandwidth around the RF centre
// frequency for the acquisition time, in as many steps as asked, and raises Completed: the initial amplitude is
// the in-band power (dBm), the amplitude stays at 0 dB relative to it (the carrier is unmodulated), and the
// phase (degrees, relative to the initial phase) turns with the carrier's offset from the centre frequency
// less the frequency error removed.
namespace BriroDor.MAC
{
    public class PAvT : BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            int steps = System.Math.Max(StepCount, 2);
            double time = AcquisitionTime > 0 ? AcquisitionTime : 1e-3, bandwidth = IFBW > 0 ? IFBW : 1e6;
            bool inBand = System.Math.Abs(SimulatedInput.CarrierHz - RFCenterFrequency) <= bandwidth / 2;
            double offset = inBand ? SimulatedInput.CarrierHz - RFCenterFrequency - FreqOffset : 0;
            var t = new float[steps]; var phase = new float[steps]; var amplitude = new float[steps];
            for (int i = 0; i < steps; i++)
            {
                t[i] = (float)(time * i / (steps - 1));
                double degrees = 360.0 * offset * t[i] % 360.0;
                phase[i] = (float)(degrees > 180 ? degrees - 360 : degrees <= -180 ? degrees + 360 : degrees);
            }
            TimeArray = t; PhaseArray = phase; AmplitudeArray = amplitude;
            InitAmplitude = SimulatedEnvelope.InBandDbm(RFCenterFrequency, bandwidth, -ExternalAtten);
            InitPhase = 0;
            OnCompleted();
        }
        public int AcquisitionPoints { get; set; }
        public double AcquisitionTime { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public object AmplitudeArray { get; set; }
        public bool ArbitrarySampleRate { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object FilterShape { get; set; }
        public double FreqOffset { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public object IFType { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double InitAmplitude { get; set; }
        public double InitPhase { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public bool MechanicalAttenuationBypass { get; set; }
        public object PhaseArray { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double RFCenterFrequency { get; set; }
        // The input power range of its one acquisition.
        public BriroDor.MAC.RFInputPowerRange RFInputPowerRange { get; set; } = new BriroDor.MAC.RFInputPowerRange { NumAcquistions = 1, CenterFrequency = new double[1], PeakPower = new double[1], PeakToAveragePowerRatio = new double[1], MixerLevelOffset = new double[1], ExternalAtten = new object[1], RangingMode = new BriroDor.MAC.PowerRangingMode[1] };
        public double SampleTime { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int StepCount { get; set; }
        public object TimeArray { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
