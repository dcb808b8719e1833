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
            // The simulated instrument's frequency limits (RF and baseband IQ inputs).
            db["FreqMax"] = 3.6e9;
            db["BbiqFreqMax"] = 5e6;
            db["PhaseNoiseOptAvail"] = false;
            db["SingleAttenuator"] = false;
            db["MechAttenStepSize"] = 10.0;
            db["RFBurst Trigger Available"] = false;
            db["MaxIFBW"] = 10e6;
            // Trigger delay limits in seconds: 150 ms before the trigger to 500 ms after it.
            db["TriggerDelayMinMax"] = global::System.Tuple.Create(-0.15, 0.5);
            db["FreqMin"] = 0.0;
            db["CFDefault"] = 1e9;
            db["SpanMax"] = 3.6e9;
            db["BbiqFreqMin"] = -5e6;
            // No front-end gain stage, external or burst trigger hardware.
            db["MaxFeGain"] = 0.0;
            db["MinFeGain"] = 0.0;
            db["RFBurst Trigger Rel Available"] = false;
            db["FmtAvailable"] = false;
            db["Periodic Timer Available"] = false;
            db["RfBurstTriggerBandwidthAvail"] = false;
            for (int i = 1; i <= 4; i++) { db["External" + i + " Trigger Available"] = false; db["External" + i + "ZeroSpanDelayCompsAvail"] = false; }
            db["AuxWBDIFAvailable"] = false;
            db["WBDIFAvailable"] = false;
            db["DIFB40MAvailable"] = false;
            db["Pxi Backplane Trigger Available"] = false;
            db["Internal Trigger Available"] = false;
            // No microwave preselector or low-band switch.
            db["PreselHwExists"] = false;
            db["LowBand Switch Bypass"] = false;
            db["Preselector Bypass"] = false;
            // One IF path: every information bandwidth limit is its bandwidth.
            db["NarrowIFBwMax"] = 10e6;
            db["MaxInfoBWForIQMeas"] = 10e6;
            db["MaxInfoBwForIQMeasExceptForAuxWbdif"] = 10e6;
            db["MaxInfoBWForExtMixing"] = 10e6;
            db["StopDefault"] = 3.6e9;
            db["BbiqCFDefault"] = 0.0;
            db["MaxRefLevel"] = 30.0;
            // One mechanical attenuator in fixed 10 dB steps.
            // The bandwidth sets: the plain 1-3-10 series up to the 8 MHz widest filter.
            var bwSet = new double[] { 1, 3, 10, 30, 100, 300, 1e3, 3e3, 1e4, 3e4, 1e5, 3e5, 1e6, 3e6, 8e6 };
            db["RbwSetTenPercent"] = bwSet;
            db["VbwSetRpgTenPercent"] = bwSet;
            // A swept analyzer: its LO sweeps.
            db["LOCanSweep"] = true;
            // No video gate, power-line or backplane trigger hardware.
            db["GateSourceVideoAvail"] = false;
            db["Line Trigger Available"] = false;
            // No preselector, low-band switch or preselector bypass in the signal path.
            db["Mechanical Atten Bypass"] = false;
            // A plain 10 Hz to 3.6 GHz input, centred by default, with a full span.
            db["SpanDefault"] = 3.6e9;
            db["StopDefaultNominal"] = 3.6e9;
            // No second (preselected) RF input: its frequency range ends where the first input's does.
            db["RFPreselFreqRangePort2"] = 3.6e9;
            // The information bandwidth of IQ and external mixing measurements is the IF path's; no preamp band.
            db["PreampMinFreq"] = 0.0;
            db["RFPreampRFPreselMinFreq"] = 0.0;
            // The baseband channels sample at 1.25 times their bandwidth; no preamp gain; the reference level tops out at the
            // +30 dBm the amplitude display code gives as its top.
            db["BbiqMaxSampleRate"] = 12.5e6;
            db["PreampLowBandGainDb"] = 0.0;
            db["PreampHighBandGainDb"] = 0.0;
            // No sound card input (its sampling rate 0); no RF preselector, its range ending at the top of the input's.
            db["AudioSamplingRate"] = 0.0;
            db["RFPreselFreqRange"] = 3.6e9;
            // Triggers: the delay limits the trigger factory itself gives a delay without them; no external trigger
            // inputs or RF burst bandwidth.
            db["TriggerDelayZSpanMinMax"] = global::System.Tuple.Create(-2.5, 10.0);
            for (int i = 1; i <= 4; i++) { db["External" + i + " Trigger Available"] = false; db["External" + i + "ZeroSpanDelayCompsAvail"] = false; }
            // No front-end gain stage.
            // A 10 MHz IF path, no wideband or auxiliary digitizer, no internal trigger.
            // The baseband IQ channels have the IF path's bandwidth; no internal preamp (its top frequency 0).
            db["BbiqComplexChanMaxBW"] = 10e6;
            db["BbiqRealOnlyChanMaxBW"] = 10e6;
            db["PreampMaxFreq"] = 0.0;
            db["RFBurstTriggerBandwidthSwitchover"] = 0.0;
            // One-entry resolution bandwidth tables.
            db["RbwFlattopTable"] = new[] { 1e6 };
            db["RfBurstTriggerNarrowAllowedOnWbdif"] = false;
            // Complex baseband samples at its channel bandwidth.
            // The electronic attenuator covers the whole range; no gate video source, line trigger or audio input.
            db["ElectricalAttenMaxFreq"] = 3.6e9;
            // One 50 ohm RF input, no video trigger.
            db["RFInput2_75ohm_Available"] = false;
            db["Video Trigger Available"] = false;
            db["RF Preselector Avail"] = false;
            db["RbwChannelTable"] = new[] { 1e6 };
            // No zero-span delay range beyond the usual one; no other digital IF paths; no trigger holdoff extras.
            db["DIFB25MAvailable"] = false;
            db["ExternalWBDIFAvailable"] = false;
            db["WBDIF_ExtendedAvailable"] = false;
            db["SweptDIFT1Available"] = false;
            db["External1 Trigger Holdoff Type Limited"] = false;
            db["Trig Auto-Holdoff Available"] = false;
            db["External3 Trigger Out Available"] = false;
            db["WLAN11nLicense"] = false;
            db["WLAN11ahLicense"] = false;
            db["WLAN11afLicense"] = false;
            db["WLAN11axLicense"] = false;
            db["WLAN11acLicense"] = false;
            // The TD-SCDMA HSDPA 8PSK option: not licensed.
            db["HSDPA8PSKLicense"] = false;
            db["RFInputPowerRangingExists"] = false;
            // No electrical attenuator: its top frequency is 0.
            // No external trigger output; no RF burst trigger bandwidth to switch over.
            // No high band 7: its start is the 50 GHz the code itself assumes before it reads the entry.
            db["HyraxBand7StartFreq"] = 50e9;
            // One RF input: no second (75 ohm, preselected or millimetre-wave) RF input.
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
            foreach (var table in new[] { "RbwSixdBTable", "RbwNoiseTable", "RbwImpulseTable", "RbwFlattopTable", "RbwChannelTable" })
                db[table] = bwSet;
            // The EMC standards' bandwidths: MIL-STD (the same with ideal filters at 3 dB) and CISPR.
            db["RbwMilTable"] = new double[] { 10, 100, 1e3, 1e4, 1e5, 1e6 };
            db["RbwMil3dbTable"] = new double[] { 10, 100, 1e3, 1e4, 1e5, 1e6 };
            db["RbwCisprTable"] = new double[] { 200, 9e3, 120e3, 1e6 };
            // No RF input/output port pair (RFIO).
            db["RFIOAvailable"] = false;
            // The swept analyzer's limits: its narrowest span, its first sweep time and the number of arrays it stores.
            db["SpanMin"] = 10.0;
            db["SweepTimeDefault"] = 0.1;
            db["ArrayMaxStorage"] = 10000;
            // Its installed options: the frequency range option alone (up to 3.6 GHz, no preselector).
            db["Options"] = new[] { "503" };
            // Its detectors: one a trace (six), each taking one of its detector and video filter points.
            db["MaxNumDetectors"] = 6;
            db["TotalDetectorPoints"] = 6;
            db["TotalVbwPoints"] = 6;
            var pointsPerDetector = new global::System.Collections.Generic.Dictionary<global::BriroDor.Types.Detector, int>();
            var sharableVbw = new global::System.Collections.Generic.Dictionary<global::BriroDor.Types.Detector, bool>();
            foreach (global::BriroDor.Types.Detector detector in global::System.Enum.GetValues(typeof(global::BriroDor.Types.Detector))) { pointsPerDetector[detector] = 1; sharableVbw[detector] = false; }
            db["PointsPerDetector"] = pointsPerDetector;
            db["VbwPointsPerDetector"] = new global::System.Collections.Generic.Dictionary<global::BriroDor.Types.Detector, int>(pointsPerDetector);
            db["SharableVbw"] = sharableVbw;
            // Its FFT widths (up to its 10 MHz IF) and trace storage widths; no ADC dither, LO band lock, stepped buckets,
            // wideband IF, external mixer, tracking generator or 2 dB attenuator steps.
            db["FftWidths"] = new global::System.Collections.Generic.List<double> { 1e6, 10e6 };
            db["MaxStorageWidth"] = 100001;
            db["RtsaMaxStorageWidth"] = 100001;
            db["ADCDitherHighAvail"] = false;
            db["LoBandLockAvail"] = false;
            db["SteppedBucketsAvailable"] = false;
            db["WBDIFHwResource"] = false;
            db["SingleLimitedAttenuator"] = false;
            db["TwodbStepMaxFrequency"] = 0.0;
            db["ExmCfHwMin"] = 0.0;
            db["ExmCfHwMax"] = 0.0;
            db["TGCutOffPoint"] = 0.0;
            db["TGOverSweptLimitFreq"] = 0.0;
            db["RFInputACCoupling"] = false;
            db["SweptTgAvailable"] = false;
            db["SteppedTgAvailable"] = false;
            db["RFBurst Trigger Rel Available"] = false;
            db["PreampLowBandMaxFreq"] = 0.0;
            // Its resolution filters are Gaussian: noise bandwidth 1.0645 times the 3 dB bandwidth.
            var gaussianNbw = new global::System.Collections.Hashtable();
            foreach (double rbw in bwSet) gaussianNbw[rbw] = 1.0645;
            db["RbwGaussianNoiseBwFactor"] = gaussianNbw;
            // Its flat-top resolution filters: noise bandwidth equal to the 3 dB bandwidth.
            var flattopNbw = new global::System.Collections.Hashtable();
            foreach (double rbw in bwSet) flattopNbw[rbw] = 1.0;
            db["RbwFlattopNoiseBwRatio"] = flattopNbw;
            // The real-time hardware: its FFTs run over the 10 MHz IF path (span, time-domain bandwidth and the width above
            // which a wider path would take over are that bandwidth; the narrowest span is the swept one's); no minimum
            // acquisition time table (the code's own defaults apply); its flat-top windows give the span to RBW ratio of
            // the code's own default, 106 at 512 points, in proportion to their length; its trace storage is the swept
            // analyzer's; its hardware updates no faster than the code's shortest acquisition (100 us) and its display interval is
            // the 1 s the sweep control gives without an entry.
            db["RtsaSpanMax"] = 10e6;
            db["RtsaSpanDef"] = 10e6;
            db["RtsaSpanMin"] = 10.0;
            db["MaxTimeDomainIFBW"] = 10e6;
            db["RTSAIFBW255"] = 10e6;
            db["RtsaMaxStepWhileStreaming"] = 10e6;
            db["MaxRBW"] = 8e6;
            db["ExportAllowed"] = false;
            var rtsaWindows = new global::System.Collections.Generic.List<object>();
            for (int len = 32; len <= 1024; len *= 2)
                rtsaWindows.Add(new global::System.Collections.Hashtable { ["Enum"] = global::BriroDor.Utils.FFTWindowType.FlatTop, ["MaxIFBW"] = 10e6, ["Length"] = len, ["RBWRatio"] = 106.0 * len / 512 });
            db["RTSAWindows"] = rtsaWindows.ToArray();
            db["PvtStorageSize"] = 10000;
            db["HardwareUpdateLimit"] = 1e-4;
            db["MinimumUpdateInterval"] = 1.0;
            // The TD-SCDMA HSDPA 8PSK licence is off.
            db["HSDPA8PSKLicense"] = false;
            return db;
        }
    }

    // The simulated instrument has one LO path: every rule picks it.
    public class SimulatedLoMapping : ILoMapping
    {
        public int AutoRule(double centerFrequency, double span, double rbw) => 1;
        public int AutoRule_ACP(double freqLower, double freqUpper) => 1;
        public int AutoRule_IQA(object bandwidth) => 1;
        public int AutoRule_PhaseNoiseOptDefaultValue(int pathType) => 1;
        public int AutoRule_RTSA(double span) => 1;
        public global::Agilent.Physics.LOMode Mapping(int a0, global::BriroDor.Types.AcquisitionTech a1) => default;
        public LoModeMapping Mapping(object a0, object a1, double a2) => new LoModeMapping(default);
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
