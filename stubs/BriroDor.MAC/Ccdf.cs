// Stand-in for the host platform's measurement engines and signal processing: Ccdf (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Ccdf
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public void Setup() { }
        public void SetupCcdfEngine() { }
        public object AcquisitionPoints { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public object AveragePower { get; set; }
        public object AveragePowerPercent { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public object CcdfTrace { get; set; }
        public object CurrentCounts { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public object DisplayMargin { get; set; }
        public object ElecAttBypass { get; set; }
        public object ElecAttenuation { get; set; }
        public bool Enabled { get; set; }
        public bool EvdoMode { get; set; }
        public double[] ExpectSlotStartTime { get; set; }
        public double[] ExpectSlotWidthTime { get; set; }
        public double ExternalAtten { get; set; }
        public object GaussTrace { get; set; }
        public object HwDataHandler { get; set; }
        public object IFBW { get; set; }
        public int IFGain { get; set; }
        public object IFPathSelectionScheme { get; set; }
        public object IFTypeAuto { get; set; }
        public object IQ_Data_MagSqr { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public object MeasInterval { get; set; }
        public object MeasOffset { get; set; }
        public object MechAttenuation { get; set; }
        public int NoiseFloor { get; set; }
        public object OneHundredthPercetPower { get; set; }
        public object OnePercentPower { get; set; }
        public object OneTenthPercentPower { get; set; }
        public object OneThousandthPercentPower { get; set; }
        public object PeakResPower { get; set; }
        public object PhysicsServerLocation { get; set; }
        public object PipelinedAcqEnabled { get; set; }
        public object PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public object PreSelectorOffset { get; set; }
        public object RawData { get; set; }
        public object SampleInterval { get; set; }
        public object SecondInputAttenuation { get; set; }
        public object SlotNum { get; set; }
        public double[] SlotStartTime { get; set; }
        public double[] SlotWidthTime { get; set; }
        public double SpectrumTrace { get; set; }
        public int StartSlot { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; }
        public bool TDMode { get; set; }
        public object TargetCounts { get; set; }
        public bool TddlteMode { get; set; }
        public object TenPercentPower { get; set; }
        public object TenThousandthPercentPower { get; set; }
        public object TriggerDiffTime { get; set; }
        public object TriggerSource { get; set; }
    }
}
