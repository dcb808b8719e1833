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
            // h4:
            // Trigger delay limits in seconds: the range the code itself gives the baseband triggers.
            db["TriggerDelayMinMax"] = new global::System.Tuple<double, double>(-2.5, 10.0);
            // No extended zero-span delay range: it is the nominal one.
            db["TriggerDelayZSpanMinMax"] = db["TriggerDelayMinMax"];
            // One mechanical attenuator (no electrical one) with a fixed 10 dB step.
            db["SingleAttenuator"] = true;
            db["MechAttenStepSize"] = 10.0;
            // Tuning range: a plain 10 Hz to 3.6 GHz input.
            db["FreqMin"] = 10.0;
            db["FreqMax"] = 3.6e9;
            db["CFDefault"] = 1.8e9;
            // The baseband IQ inputs tune from 0 Hz to 40 MHz and are centred at 0 Hz.
            db["BbiqFreqMin"] = 0.0;
            db["BbiqFreqMax"] = 40e6;
            db["BbiqCFDefault"] = 0.0;
            // No front-end gain stage: its gain range is 0 dB.
            db["MinFeGain"] = 0.0;
            db["MaxFeGain"] = 0.0;
            // The resolution bandwidths are the plain 1-3-10 series up to an 8 MHz widest filter,
            // within a 10 MHz IF path; no wideband or auxiliary digitizer.
            db["RbwSetTenPercent"] = new double[] { 1, 3, 10, 30, 100, 300, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 8e6 };
            db["MaxIFBW"] = 10e6;
            db["VbwSetRpgTenPercent"] = db["RbwSetTenPercent"];
            // No electrical attenuator: its top frequency is 0 Hz.
            db["ElectricalAttenMaxFreq"] = 0.0;
            db["RbwFlattopTable"] = db["RbwSetTenPercent"];
            db["AuxWBDIFAvailable"] = false;
            db["WBDIFAvailable"] = false;
            db["WBDIF_ExtendedAvailable"] = false;
            db["DIFB25MAvailable"] = false;
            db["DIFB40MAvailable"] = false;
            db["SweptDIFT1Available"] = false;
            db["NarrowIFBwMax"] = 10e6;
            db["RtsaSpanMax"] = 10e6;
            db["StopDefault"] = 3.6e9;
            db["MaxInfoBWForIQMeas"] = 10e6;
            db["MaxInfoBwForIQMeasExceptForAuxWbdif"] = 10e6;
            db["MaxInfoBWForExtMixing"] = 10e6;
            db["BbiqComplexChanMaxBW"] = 40e6;
            db["BbiqRealOnlyChanMaxBW"] = 40e6;
            // The simulated digitizer samples at 1.25 times the bandwidth.
            db["BbiqMaxSampleRate"] = 50e6;
            // No external trigger inputs.
            db["External1 Trigger Available"] = false;
            db["External2 Trigger Available"] = false;
            db["External3 Trigger Available"] = false;
            db["External4 Trigger Available"] = false;
            db["External1ZeroSpanDelayCompsAvail"] = false;
            db["External2ZeroSpanDelayCompsAvail"] = false;
            db["External3ZeroSpanDelayCompsAvail"] = false;
            db["External4ZeroSpanDelayCompsAvail"] = false;
            db["RfBurstTriggerBandwidthAvail"] = false;
            // Without the bandwidth hardware the RF burst trigger is always wide: no narrow band below any frequency.
            db["RFBurstTriggerBandwidthSwitchover"] = 0.0;
            db["RfBurstTriggerNarrowAllowedOnWbdif"] = false;
            // The sound card input samples at the common 48 kHz audio rate.
            db["AudioSamplingRate"] = 48e3;
            // No preselector.
            db["PreselHwExists"] = false;
            db["LowBand Switch Bypass"] = false;
            db["Preselector Bypass"] = false;
            db["Mechanical Atten Bypass"] = false;
            db["Pxi Backplane Trigger Available"] = false;
            db["Internal Trigger Available"] = false;
            db["RFBurst Trigger Available"] = false;
            db["Video Trigger Available"] = false;
            db["Periodic Timer Available"] = false;
            // No internal preamplifier: its top frequency is 0 Hz.
            db["PreampMaxFreq"] = 0.0;
            // The LO sweeps; the band-7 start is the 50 GHz the code itself assumes before reading it.
            db["LOCanSweep"] = true;
            db["PhaseNoiseOptAvail"] = false;
            db["RFInputPowerRangingExists"] = false;
            foreach (var standard in new[] { "11n", "11ac", "11ah", "11af", "11ax" }) db["WLAN" + standard + "License"] = false;
            db["GateSourceVideoAvail"] = false;
            db["Line Trigger Available"] = false;
            db["External3 Trigger Out Available"] = false;
            // One 50 ohm RF input, no preselector on it.
            db["RFInput2_75ohm_Available"] = false;
            db["RF Preselector Avail"] = false;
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
