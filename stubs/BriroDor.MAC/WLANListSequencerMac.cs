// Stand-in for the host platform's measurement engines and signal processing: WLANListSequencerMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WLANListSequencerMac : ListSequencerMac
    {
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Dispose() { }
        public void DoReadyForAcquisition() { }
        public void Execute() { }
        public void Initialize(object p0) { }
        public void Setup() { }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double ListSeqIFGain { get; set; }
        public BriroDor.InstInterfaces.ListSequenceAcquisitionInfo[] ListSequenceAcquisitionInfo { get; set; }
        public double MechAttenuation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double RFIOLoss { get; set; }
        public int SEMAnalysisStepIndex { get; set; }
        public bool SEMEnable { get; set; }
        public BriroDor.MAC.Sequencer.SequenceDescriptor Sequence { get; set; }
        public bool SetupAllParameters { get; set; }
        public int SlowIQAcqNumber { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public BriroDor.MAC.IVariables Variables { get; set; } = new BriroDor.MAC.MacVariables();
        public Keysight.Instrument.WLAN11AC20MInterface WLAN11AC20M { get; set; }
        public BriroDor.MAC.ListSequencerMac.WLAN11AC40MInterface WLAN11AC40M { get; set; }
        public BriroDor.Types.WLAN11AGInterface WLAN11AG { get; set; }
        public BriroDor.Data.WLAN11BGInterface WLAN11BG { get; set; }
        public Keysight.Ccl.Api.UI.Scpi.WWCellAnalysis.WLAN11N20MInterface WLAN11N20M { get; set; }
        public Keysight.SA.Data.FlexCap.Settings.WLAN11N40MInterface WLAN11N40M { get; set; }
        public System.Collections.Generic.List<BriroDor.MAC.WLANCombinedSEMMeasurementDescriptor> WLANCombinedSemMeasList { get; set; }
        public BriroDor.GpsaEngine.WLANDSSSOFDMInterface WLANDSSSOFDM { get; set; }
    }
}
