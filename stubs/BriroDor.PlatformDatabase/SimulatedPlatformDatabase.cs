// Stand-in for the host platform's services: the platform database, the table of the instrument's
// capabilities that the host puts into each application's data dictionary under "PlatformDatabase".
// The instrument is the simulated one (SimulatedInput); each entry holds the plainest value of the
// type its readers take, and an option or licence entry is always absent or off.
namespace BriroDor.PlatformDatabase
{
    public static class SimulatedPlatformDatabase
    {
        public static global::System.Collections.Hashtable Create()
        {
            var db = new global::System.Collections.Hashtable();
            db["LOMapping"] = new SimulatedLoMapping();
            // h1: the simulated instrument's bandwidth sets are the plain 1-3-10 series up to its 8 MHz widest filter.
            var h1BwSet = new double[] { 1, 3, 10, 30, 100, 300, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 8e6 };
            db["RbwSetTenPercent"] = h1BwSet;
            db["VbwSetRpgTenPercent"] = h1BwSet;
            // h1: a plain 10 Hz to 3.6 GHz input, centred by default, with a full span.
            db["FreqMin"] = 10.0;
            db["FreqMax"] = 3.6e9;
            db["SpanMax"] = 3.6e9;
            db["CFDefault"] = 1.8e9;
            db["StopDefault"] = 3.6e9;
            // h1: the simulated instrument sweeps its LO across the span.
            db["LOCanSweep"] = true;
            // h1: one 10 MHz IF path (the width the project's own IF examples take).
            db["MaxIFBW"] = 10e6;
            db["NarrowIFBwMax"] = 10e6;
            // h1: triggers: the delay limits the trigger factory itself gives a delay without them; no external
            // trigger inputs, RF burst bandwidth or real-time hardware (its span is the 160 MHz of the factory's own example).
            db["TriggerDelayMinMax"] = global::System.Tuple.Create(-2.5, 10.0);
            db["TriggerDelayZSpanMinMax"] = global::System.Tuple.Create(-2.5, 10.0);
            db["RtsaSpanMax"] = 160e6;
            db["RfBurstTriggerBandwidthAvail"] = false;
            db["RFBurstTriggerBandwidthSwitchover"] = 0.0;
            db["RfBurstTriggerNarrowAllowedOnWbdif"] = false;
            for (int i = 1; i <= 4; i++) { db["External" + i + " Trigger Available"] = false; db["External" + i + "ZeroSpanDelayCompsAvail"] = false; }
            db["RFBurst Trigger Available"] = false;
            db["Periodic Timer Available"] = false;
            db["GateSourceVideoAvail"] = false;
            db["Line Trigger Available"] = false;
            db["Pxi Backplane Trigger Available"] = false;
            db["Internal Trigger Available"] = false;
            db["External3 Trigger Out Available"] = false;
            // h1: one mechanical attenuator in fixed 10 dB steps; no electronic attenuator (a zero top frequency), no input power ranging.
            db["SingleAttenuator"] = true;
            db["MechAttenStepSize"] = 10.0;
            db["ElectricalAttenMaxFreq"] = 0.0;
            db["RFInputPowerRangingExists"] = false;
            // h1: no front-end gain stage.
            db["MaxFeGain"] = 0.0;
            db["MinFeGain"] = 0.0;
            // h1: no preselector and no microwave path switches.
            db["PreselHwExists"] = false;
            db["LowBand Switch Bypass"] = false;
            db["Preselector Bypass"] = false;
            db["Mechanical Atten Bypass"] = false;
            // h1: one RF input, no second 75 ohm input, no RF preselector.
            db["RFInput2_75ohm_Available"] = false;
            db["RF Preselector Avail"] = false;
            db["RFInput2mmWaveAvailable"] = false;
            // h1: no internal preamplifier (a zero top frequency).
            db["PreampMaxFreq"] = 0.0;
            // h1: the start of the millimetre band is the 50 GHz the project's own dependency starts with, beyond this input.
            db["HyraxBand7StartFreq"] = 50e9;
            return db;
        }
    }

    // The simulated instrument has one LO path: every rule picks it.
    public class SimulatedLoMapping : ILoMapping
    {
        public int AutoRule(double a0, double a1, double a2) => 1;
        public int AutoRule_ACP(double a0, double a1) => 1;
        public int AutoRule_IQA(object a0) => 1;
        public int AutoRule_PhaseNoiseOptDefaultValue(int a0) => 1;
        public int AutoRule_RTSA(double a0) => 1;
        public global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1) => default;
        public LoModeMapping Mapping(object a0, object a1, double a2) => default;
        public global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3) => default;
        public global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3, global::BriroDor.Types.PNOMappingTable a4) => default;
        public global::Agilent.Physics.LOMode Mapping(global::BriroDor.Application.MeasurementSelect a0, global::BriroDor.Types.AcquisitionTech a1, double a2, double a3, global::BriroDor.Types.PNOMappingTable a4) => default;
        public double BoundaryForBestPhaseNoise { get; set; }
        public bool HasSpurAvoidance { get; set; }
        public global::System.Collections.Generic.IEnumerable<global::Agilent.Physics.LOMode> PhaseNoiseLOModeTable { get; set; } = new global::Agilent.Physics.LOMode[0];
        public double PhaseNoiseMaxDriveLevel { get; set; }
        public bool PhaseNoiseOverDrive { get; set; }
    }
}
