// Stand-in for the host platform's measurement engines and signal processing: LteCevmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LteCevmMac
    {
        public enum BebopSyncModes
        {
            HeaderOrDataSync,
        }
        public event System.EventHandler Completed;
        public event System.EventHandler PartialUpdate;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver observer) { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(object p0) { }
        public void Setup() { }
        public double AcquisitionTime { get; set; }
        public BriroDor.MAC.Sequencer.LteCevmBebopHandler BebopHandler { get; set; } = new BriroDor.MAC.Sequencer.LteCevmBebopHandler();
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public double BerBlockErrors { get; set; }
        public double BerErrorBits { get; set; }
        public double BerEvm { get; set; }
        public enum BerFileFormatType
        {
            Bit,
        }
        public double BerFirstSyncLoc { get; set; }
        public double BerFreqErr { get; set; }
        public double BerNumOfResync { get; set; }
        public enum BerOperationType
        {
            Resync,
        }
        public enum BerPNDataType
        {
            Prbs23,
        }
        public double BerTotalBlocks { get; set; }
        public double BerTotalTestBits { get; set; }
        public bool Enabled { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
    }
}
