// Stand-in for the host platform's measurement engines and signal processing: MsrCevmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MsrCevmMac : MacEngineBase, BriroDor.LochnessServerConstants.IEvmMacResult
    {
        public event System.EventHandler ProgressChanged;
        public void Dispose() { }
        public string GetDiagTrace() { return default; }
        // The hardware's acquisition for the configuration: its IF bandwidth, sampled at 1.25 times it.
        public Keysight.SA.Data.RealAcqSetting GetRealSetting(BriroDor.MAC.Msr.IQAcqConfigWithAtten acqConfig) { return new Keysight.SA.Data.RealAcqSetting { ActualIFBW = acqConfig.IFBW, ActualSamplingFrequency = 1.25 * acqConfig.IFBW }; }
        public double GetSamplingFrequency(object acqConfig) { return default; }
        public System.Collections.Hashtable GetThreadData(int threadIndex) { System.Collections.Hashtable t; if (!_threadData.TryGetValue(threadIndex, out t)) _threadData[threadIndex] = t = new System.Collections.Hashtable(); return t; }
        public void StoreBebopAdhXml(string filename) { }
        public System.Collections.Generic.List<Keysight.SA.Data.AcqConfigBase> AcqConfigs { get; set; } = new System.Collections.Generic.List<Keysight.SA.Data.AcqConfigBase>();
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public System.Collections.Generic.List<System.Collections.Hashtable> BebopOutputList { get; set; } = new System.Collections.Generic.List<System.Collections.Hashtable>();
        public System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable> BebopReferenceTable { get; set; } = NewReferenceTable();
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public System.Collections.Generic.List<BriroDor.MAC.Msr.CalcEngineBase> CalcEngines { get; set; } = new System.Collections.Generic.List<BriroDor.MAC.Msr.CalcEngineBase>();
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DiagTraceEnabled { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public BriroDor.MAC.Msr.CalcEngineBase[] InitCalcEngines { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public static int PipelineCount { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public double ProgressPercentage { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double TriggerDelay { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public bool UsePreSelector { get; set; }
        // The demodulator of each measured carrier (a plain stand-in): an ideal carrier, no error, at the simulated
        // carrier's power and with its frequency error against the carrier's tuning; a carrier whose band the
        // simulated one is outside of does not synchronise.
        public override void Execute()
        {
            for (int i = 0; i < CalcEngines.Count && i < AcqConfigs.Count; i++)
            {
                var output = CalcEngines[i]?.CalcEngineOutputData;
                if (output == null || !(AcqConfigs[i] is BriroDor.MAC.Msr.IQAcqConfigWithAtten config)) continue;
                bool locked = System.Math.Abs(IdealModulation.FrequencyErrorHz(config.CenterFrequency)) <= config.IFBW / 2;
                double power = IdealModulation.PowerDbm(config.CenterFrequency, config.IFBW);
                int subcarriers = 12 * ((CalcEngines[i] as Keysight.SA.Data.BebopCalcEngineLteFdd)?.MaxRbIndex + 1 ?? 1);
                output["fofdmFreqErr"] = locked ? IdealModulation.FrequencyErrorHz(config.CenterFrequency) : 0.0;
                output["fofdmSyncCorr"] = locked ? 100.0 : 0.0;
                output["lteOSTP"] = power;
                output["lteRSSI"] = power;
                output["lteRSTP"] = power - 10 * System.Math.Log10(subcarriers);
                output["lteRSRP"] = power - 10 * System.Math.Log10(subcarriers);
                output["CarrierErrorStatus"] = locked ? BriroDor.MAC.Msr.ErrorStatusBits.ERROR_NONE : BriroDor.MAC.Msr.ErrorStatusBits.SyncError;
            }
            base.Execute();
        }
        private readonly System.Collections.Generic.Dictionary<int, System.Collections.Hashtable> _threadData = new System.Collections.Generic.Dictionary<int, System.Collections.Hashtable>();
        // The engine's reference data for each configuration; the stand-in engine has none to add.
        private static System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable> NewReferenceTable()
        {
            var table = new System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable>();
            foreach (BriroDor.Types.MsrBopConfiguration c in System.Enum.GetValues(typeof(BriroDor.Types.MsrBopConfiguration))) table[c] = new System.Collections.Hashtable();
            return table;
        }
    }
}
