// Stand-in for the host platform's services: ActiveIFDatabase (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ActiveIFDatabase : global::System.Collections.Hashtable
    {
        public long GetMaxFastCapturePoints(global::BriroDor.Types.FastCaptureDataFormatType dataFormat, double sampleRate) => default;
        public double GetDualDIFTransitionBW() => default;
        public double GetDualDIFTransitionSampleRate() => default;
        public int GetHwAvgAcqPointLimit() => default;
        public global::BriroDor.Types.IFPathSelection GetIfPathFromBw(object bandwidth) => default;
        public double GetMaxHwAvgSampleRate() => default;
        public double GetMaxSampleRate() => default;
        public double GetOverSampleRatio(object a0, bool a1) => default;
        public double GetOverSampleRatio(double a0, bool a1, bool a2) => default;
        // The trigger sources of the current IF path: those of the RF input (TrigSrcListRfAll).
        public global::System.Collections.Generic.List<global::BriroDor.Types.TriggerSource> GetSupportedTrigSourceList() => TrigSrcListRfAll;
        public bool IsDualDIF() => default;
        public bool IsExternalDifAvailable() => default;
        public bool IsFeatureAvailableForCurrentPath(object feature) => default;
        public void SetValueToAllDifCapabilities<T>(string name, T value) { }
        public double AbsMaxBw { get; set; }
        public double AbsMaxSampleRate { get; set; }
        public global::System.Collections.Hashtable AuxWB { get; set; }
        public enum AvailableFeatures
        {
            AdcDither,
            DIGITIZER,
            VectorAveraging,
        }
        public int CurrentNegFullScale { get; set; }
        public global::System.Collections.Hashtable CurrentPath { get; set; }
        public int CurrentPosFullScale { get; set; }
        public global::System.Collections.Hashtable DIF10MHz { get; set; }
        public global::System.Collections.Hashtable DIF25MHz { get; set; }
        public global::System.Collections.Hashtable DIF40MHz { get; set; }
        public global::System.Collections.Generic.IEnumerable<global::System.Collections.Hashtable> DifCapabilities { get; set; }
        public global::System.Collections.Hashtable MaxBwPath { get; set; }
        public global::System.Collections.Hashtable PDB { get; set; }
        // The simulated instrument triggers on the RF input by free run alone (its platform database has no trigger hardware).
        public global::System.Collections.Generic.List<global::BriroDor.Types.TriggerSource> TrigSrcListRfAll { get; set; } = new global::System.Collections.Generic.List<global::BriroDor.Types.TriggerSource> { global::BriroDor.Types.TriggerSource.Free_Run };
        public global::System.Collections.Hashtable WBPath { get; set; }
        public global::System.Collections.Hashtable WB_Extended { get; set; }
        // The IF paths are those of the platform database the dictionary holds.
        public ActiveIFDatabase(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, bool a1)
        {
            PDB = dataDictionary?["PlatformDatabase"] as global::System.Collections.Hashtable;
            // One IF path, current and widest, of the platform's IF bandwidth.
            CurrentPath = MaxBwPath = new global::System.Collections.Hashtable { { "MaxIFBw", PDB?["MaxIFBW"] } };
            // Its name and IF type, the narrowest bandwidth, and sample rates 1.25 times the bandwidth.
            CurrentPath["Name"] = "DIF10MHz";
            CurrentPath["IFType"] = global::Agilent.Physics.IFTypes.IF50.ToString();
            CurrentPath["MinIFBw"] = 10.0;
            CurrentPath["OverSampleRatio"] = 1.25;
            CurrentPath["MinSampleRate"] = 12.5;
            // The IF gain the path can add: 10 dB.
            CurrentPath["MaxIFGain"] = 10.0;
            if (PDB?["MaxIFBW"] is double maxIfBw) CurrentPath["MaxSampleRate"] = maxIfBw * 1.25;
            DifCapabilities = new[] { CurrentPath };
            if (PDB?["MaxIFBW"] is double bw) AbsMaxBw = bw;
            DifCapabilities = new[] { CurrentPath };
        }
        public ActiveIFDatabase(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::BriroDor.Types.IFPathSelection ifPath, bool a2 = false) : this(dataDictionary, a2) { }
        public ActiveIFDatabase() { }
    }
}
