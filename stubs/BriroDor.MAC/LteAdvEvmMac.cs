// Stand-in for the host platform's measurement engines and signal processing: LteAdvEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteAdvEvmMac : MacEngineBase, BriroDor.LochnessServerConstants.IEvmMacResult
    {
        public class ProgressChangedEventArgs : System.EventArgs
        {
            public int CCIndex { get; set; }
        }
        public enum RecomputationType
        {
            FrameSummary,
            InbandEmissions,
            None,
            All,
            Normal,
            Display,
            Update,
            NeedBebop,
            PostMeasure,
            CalcAvg,
            FullMeasRestart,
            SubCcAnalysis,
        }
        public event System.Action<int> DoTraceUpdateOnChanged;
        public event System.EventHandler ProgressChanged;
        public void Clear(int carrierIndex) { }
        public float[] ConvertManagedVectorToArray(object managedVector, float[] array) { return default; }
        public void Dispose() { }
        public Keysight.SA.Data.RealAcqSetting GetRealSetting(BriroDor.MAC.Msr.IQAcqConfigWithAtten acqConfig) { return default; }
        public System.Collections.Hashtable GetThreadData(int threadIndex) { return default; }
        public System.Collections.Generic.IList<System.Collections.Hashtable> GetThreadDataList(int threadIndex) { return default; }
        public void StartRecomputation(BriroDor.MAC.LteAdvEvmMac.RecomputationType recomputationType) { }
        public void StoreBebopAdhXml(string filename) { }
        public System.Collections.Generic.List<BriroDor.MAC.Msr.IQAcqConfigWithAtten> AcqConfigs { get; set; } = new System.Collections.Generic.List<BriroDor.MAC.Msr.IQAcqConfigWithAtten>();
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new BriroDor.GPSA.EngineAmpcorHandler(0);
        public BriroDor.MAC.ArrayManagerObserver ArrayManagerObserver { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv[] BebopCalcEnginePool { get; set; }
        public System.Collections.Generic.List<System.Collections.Hashtable> BebopOutputList { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable> BebopReferenceTable { get; set; } = NewReferenceTable();
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public System.Collections.Generic.List<BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv> CalcEngines { get; set; } = new System.Collections.Generic.List<BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv>();
        public int CalculatedCCs { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public bool DiagTraceEnabled { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.MiscEnums.IFPathSelectionScheme IFPathSelectionScheme { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public bool InRecomputation { get; set; }
        public BriroDor.MAC.LteAdv.BebopCalcEngineLteAdv[] InitCalcEngines { get; set; }
        public bool IsAcqInAggregatedBW { get; set; }
        public bool[] IsNBIoTCarriers { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double MechAttenuation { get; set; }
        public string PhysicsServerLocation { get; set; }
        public static int PipelineCount { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public int ProgressPercentage { get; set; }
        public int RecomputeCCNumber { get; set; }
        public double TriggerDelay { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public bool UsePreSelector { get; set; }
        // The engine's reference data for each configuration; the stand-in engine has none to add.
        private static System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable> NewReferenceTable()
        {
            var table = new System.Collections.Generic.Dictionary<BriroDor.Types.MsrBopConfiguration, System.Collections.Hashtable>();
            foreach (BriroDor.Types.MsrBopConfiguration c in System.Enum.GetValues(typeof(BriroDor.Types.MsrBopConfiguration))) table[c] = new System.Collections.Hashtable();
            return table;
        }
    }
}
