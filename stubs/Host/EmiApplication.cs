// Stand-in for the host platform's EMI receiver mode application: an application (ApplicationBase) that keeps the
// traces its frequency scan and disturbance analyzer hand it while they are swapped out, the mode's signal list
// set-up (EmiSignalListStateFactory of src/, handed to it by the start) and the settings of the mode's meters and EMC
// standard that no set-up factory of src/ makes.
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace Host
{
    public class EmiApplication : ApplicationBase, IEMIReceiverApp
    {
        public EmiApplication()
        {
            var data = (DataDictionary)DataDictionary;
            // No EMC standard to preset to (the standard itself is the host's).
            data.Add(BriroDor.Names.EmcStandardPresetTo, Setting(BriroDor.Names.EmcStandardPresetTo, BriroDor.Types.EmcStandard.None));
            // The meters: no minimum attenuation protection on auto range.
            data.Add(BriroDor.Names.AutoRangeAttenProtection, new BooleanParameter { Key = BriroDor.Names.AutoRangeAttenProtection });
            // The mode's filter bandwidth (-3 dB, the analyzer's normal filters).
            data.Add("Resolution Bandwidth Filter Bandwidth", Setting("Resolution Bandwidth Filter Bandwidth", BriroDor.GPSA.RbwFilterBw.Threedb));
            data.Add("BW Type Bwcc", Setting("BW Type Bwcc", BriroDor.Types.BWTypeBwcc.Norm));
            // The mode's three meters: on, with the detectors of src/'s meter default (peak, quasi peak, EMI average), their
            // bar graphs updating and their readings; 100 ms meas time; auto range and auto preamp off.
            var detectors = new EnumParameterArray<BriroDor.Types.Detector>(DetectorCoupling.GetDetectorMembers()) { Key = BriroDor.Names.BargraphDetector, Size = 3 };
            for (int i = 0; i < 3; i++) detectors[i].DefaultValue = detectors[i].Value = (BriroDor.Types.Detector)DetectorCoupling.DefaultMeterDetector[i];
            data.Add(detectors.Key, detectors);
            foreach (var key in new[] { BriroDor.Names.BargraphState, BriroDor.Names.BargraphUpdate, BriroDor.Names.BargraphLimitDisplay })
            {
                var array = new BooleanParameterArray { Key = key, Size = 3 };
                for (int i = 0; i < 3; i++) array[i].DefaultValue = array[i].Value = key != BriroDor.Names.BargraphLimitDisplay;
                data.Add(key, array);
            }
            var mapping = new IntParameterArray { Key = BriroDor.Names.BargraphDetectorMapping, Size = 3 };
            for (int i = 0; i < 3; i++) mapping[i].DefaultValue = mapping[i].Value = i;
            data.Add(mapping.Key, mapping);
            foreach (var key in new[] { BriroDor.Names.BargraphLimitAmplitude, BriroDor.Names.CurrDetectorPower, BriroDor.Names.CurrDetectorBarPower, BriroDor.Names.MaxDetectorPower, BriroDor.Names.MaxDetectorBarPower })
                data.Add(key, new AmplitudeParameterArray { Key = key, Size = 3 });
            data.Add(BriroDor.Names.MaxDetectorPowerFreq, new FrequencyParameterArray { Key = BriroDor.Names.MaxDetectorPowerFreq, Size = 3 });
            data.Add(BriroDor.Names.MeasTime, new TimeParameter { Key = BriroDor.Names.MeasTime, MinValue = 1e-6, MaxValue = 1e3, DefaultValue = 0.1, Value = 0.1 });
            foreach (var key in new[] { BriroDor.Names.AutoRange, BriroDor.Names.AutoPreamp, BriroDor.Names.ResetMaxHoldOnFreqChange })
                data.Add(key, new BooleanParameter { Key = key });
            // No LISN connected: no LISN type, protective earth or line, its high pass filter and data lines off.
            data.Add("LISNType", Setting("LISNType", Agilent.Physics.LISNType.Off));
            data.Add("LISNPEarth", Setting("LISNPEarth", Agilent.Physics.LISNPEarth.NONE));
            data.Add("UserPortLine", Setting("UserPortLine", Agilent.Physics.UserPortLine.NONE));
            data.Add("HighPassFilterMode", new BooleanParameter { Key = "HighPassFilterMode" });
            for (int i = 0; i < 8; i++) data.Add("LISN Data " + i, new BooleanParameter { Key = "LISN Data " + i });
            // The mode's diagnostic that sets the hardware up without measuring: off.
            data.Add("SetupOnly", new BooleanParameter { Key = "SetupOnly" });
            TraceDisplayFreqScan = new BooleanParameterArray { Key = "TraceDisplayFreqScan", Size = 3 };
        }

        static EnumParameter<T> Setting<T>(string key, T value)
        {
            var p = new EnumParameter<T>(true) { Key = key };
            p.DefaultValue = p.Value = value;
            return p;
        }

        public SpannedArray<float>[] TraceData { get; set; } = new SpannedArray<float>[3];
        public SpannedArray<double> TraceXData { get; set; }
        public SpannedArray<float>[] DanTraceData { get; set; } = new SpannedArray<float>[3];
        public bool FSCTraceDataValid { get; set; }
        public bool DANTraceDataValid { get; set; }
        public EmiSignalListStateFactory EmiSignalListStateFactory { get; set; }
        public IBooleanParameterArray TraceDisplayFreqScan { get; set; }
    }
}
