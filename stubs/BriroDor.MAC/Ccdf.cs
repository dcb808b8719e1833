// Stand-in for the host platform's measurement engines and signal processing: Ccdf (BriroDor.MAC), the power
// statistics engine (its computation is in Ccdf.Engine.cs).
namespace BriroDor.MAC
{
    public partial class Ccdf : BriroDor.MAC.MacEngineBase
    {
        /// <summary>
        /// Holds the inputs that Execute in Ccdf.Engine.cs reads, such as IFBW, MeasInterval and
        /// the expected slot times, and the statistics it writes. Dispose and the resource methods
        /// are empty. The counts add up over every Execute until Setup clears them, which also
        /// resets CurrentCounts and reseeds the noise.
        /// </summary>
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public int AcquisitionPoints { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public double AveragePower { get; set; }
        public double AveragePowerPercent { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CcdfTrace { get; set; }
        public int CurrentCounts { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DisplayMargin { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EvdoMode { get; set; }
        public double[] ExpectSlotStartTime { get; set; }
        public double[] ExpectSlotWidthTime { get; set; }
        public double ExternalAtten { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> GaussTrace { get; set; }
        public object HwDataHandler { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFPathSelectionScheme IFPathSelectionScheme { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IQ_Data_MagSqr { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public double MeasInterval { get; set; }
        public double MeasOffset { get; set; }
        public double MechAttenuation { get; set; }
        public int NoiseFloor { get; set; }
        public double OneHundredthPercetPower { get; set; }
        public double OnePercentPower { get; set; }
        public double OneTenthPercentPower { get; set; }
        public double OneThousandthPercentPower { get; set; }
        public double PeakResPower { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> RawData { get; set; }
        public double SampleInterval { get; set; }
        public double SecondInputAttenuation { get; set; }
        public int SlotNum { get; set; }
        public double[] SlotStartTime { get; set; }
        public double[] SlotWidthTime { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SpectrumTrace { get; set; }
        public int StartSlot { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool TDMode { get; set; }
        public int TargetCounts { get; set; }
        public bool TddlteMode { get; set; }
        public double TenPercentPower { get; set; }
        public double TenThousandthPercentPower { get; set; }
        public double TriggerDiffTime { get; set; }
        public BriroDor.Types.TriggerSource TriggerSource { get; set; }
    }
}
