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
            // h2: one mechanical attenuator in fixed 10 dB steps.
            db["SingleAttenuator"] = true;
            db["MechAttenStepSize"] = 10.0;
            // The bandwidth sets: the plain 1-3-10 series up to the 8 MHz widest filter.
            var h2BwSet = new double[] { 1, 3, 10, 30, 100, 300, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 8e6 };
            db["RbwSetTenPercent"] = h2BwSet;
            db["VbwSetRpgTenPercent"] = h2BwSet;
            // A swept analyzer: its LO sweeps.
            db["LOCanSweep"] = true;
            // No video gate, power-line or backplane trigger hardware.
            db["GateSourceVideoAvail"] = false;
            db["Line Trigger Available"] = false;
            db["Pxi Backplane Trigger Available"] = false;
            // No preselector, low-band switch or preselector bypass in the signal path.
            db["PreselHwExists"] = false;
            db["LowBand Switch Bypass"] = false;
            db["Preselector Bypass"] = false;
            db["Mechanical Atten Bypass"] = false;
            // A plain 10 Hz to 3.6 GHz input, centred by default, with a full span.
            db["FreqMin"] = 10.0;
            db["FreqMax"] = 3.6e9;
            db["SpanMax"] = 3.6e9;
            db["SpanDefault"] = 3.6e9;
            db["CFDefault"] = 1.8e9;
            db["StopDefault"] = 3.6e9;
            db["StopDefaultNominal"] = 3.6e9;
            // No second (preselected) RF input: its frequency range ends where the first input's does.
            db["RFPreselFreqRangePort2"] = 3.6e9;
            // The information bandwidth of IQ and external mixing measurements is the IF path's; no preamp band.
            db["MaxInfoBWForIQMeas"] = 10e6;
            db["MaxInfoBwForIQMeasExceptForAuxWbdif"] = 10e6;
            db["MaxInfoBWForExtMixing"] = 10e6;
            db["PreampMinFreq"] = 0.0;
            db["RFPreampRFPreselMinFreq"] = 0.0;
            // The baseband channels sample at 1.25 times their bandwidth; no preamp gain; the reference level tops out at the
            // +30 dBm the amplitude display code gives as its top.
            db["BbiqMaxSampleRate"] = 12.5e6;
            db["PreampLowBandGainDb"] = 0.0;
            db["PreampHighBandGainDb"] = 0.0;
            db["MaxRefLevel"] = 30.0;
            // No sound card input (its sampling rate 0); no RF preselector, its range ending at the top of the input's.
            db["AudioSamplingRate"] = 0.0;
            db["RFPreselFreqRange"] = 3.6e9;
            // Triggers: the delay limits the trigger factory itself gives a delay without them; no external trigger
            // inputs, RF burst bandwidth or real-time hardware (its span is the 160 MHz of the factory's own example).
            db["TriggerDelayMinMax"] = global::System.Tuple.Create(-2.5, 10.0);
            db["TriggerDelayZSpanMinMax"] = global::System.Tuple.Create(-2.5, 10.0);
            db["RtsaSpanMax"] = 160e6;
            db["RfBurstTriggerBandwidthAvail"] = false;
            for (int i = 1; i <= 4; i++) { db["External" + i + " Trigger Available"] = false; db["External" + i + "ZeroSpanDelayCompsAvail"] = false; }
            db["RFBurst Trigger Available"] = false;
            db["Periodic Timer Available"] = false;
            // No front-end gain stage.
            db["MaxFeGain"] = 0.0;
            db["MinFeGain"] = 0.0;
            // A 10 MHz IF path, no wideband or auxiliary digitizer, no internal trigger.
            db["MaxIFBW"] = 10e6;
            db["NarrowIFBwMax"] = 10e6;
            db["AuxWBDIFAvailable"] = false;
            db["Internal Trigger Available"] = false;
            // The baseband IQ channels have the IF path's bandwidth; no internal preamp (its top frequency 0).
            db["BbiqComplexChanMaxBW"] = 10e6;
            db["BbiqRealOnlyChanMaxBW"] = 10e6;
            db["PreampMaxFreq"] = 0.0;
            // No electrical attenuator: its top frequency is 0.
            db["ElectricalAttenMaxFreq"] = 0.0;
            // No external trigger output; no RF burst trigger bandwidth to switch over.
            db["External3 Trigger Out Available"] = false;
            db["RFBurstTriggerBandwidthSwitchover"] = 0.0;
            db["RfBurstTriggerNarrowAllowedOnWbdif"] = false;
            // No high band 7: its start is the 50 GHz the code itself assumes before it reads the entry.
            db["HyraxBand7StartFreq"] = 50e9;
            // One RF input: no second (75 ohm, preselected or millimetre-wave) RF input.
            db["RFInput2_75ohm_Available"] = false;
            db["RF Preselector Avail"] = false;
            db["RFInput2mmWaveAvailable"] = false;
            // No high band: no FFT width of its own there (-1, as the FFT width rule reads it), its threshold at the top of
            // the range.
            db["HighBandThreshold"] = 3.6e9;
            db["FftWidthHi"] = -1.0;
            // No electrical attenuator; no EMC (receiver scan) option.
            db["Electrical Atten"] = false;
            db["EMCSupportAvail"] = false;
            // The mechanical attenuator spans the 0 to 70 dB the attenuation code itself gives as its range.
            db["MinMechAttenuation"] = 0.0;
            db["MaxMechAttenuation"] = 70.0;
            // Ideal filters: every bandwidth definition (6 dB, noise, impulse, flat top, channel) has the same set.
            foreach (var h2Table in new[] { "RbwSixdBTable", "RbwNoiseTable", "RbwImpulseTable", "RbwFlattopTable", "RbwChannelTable" })
                db[h2Table] = h2BwSet;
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
