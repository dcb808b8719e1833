// Stand-in for the host platform's measurement engines and signal processing: TxPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TxPower
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void Dispose() { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize() { }
        public void Setup() { }
        public double Actual_SampleInterval { get; set; }
        public BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; }
        public bool Enabled { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }
        public int MaxAcqPoints { get; set; }
        public bool MeasModeIsTDSCDMA { get; set; }
        public string PhysicsServerLocation { get; set; }
        public bool PipelinedAcqEnabled { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; }
        public BriroDor.MAC.IVariables Variables { get; set; } = new BriroDor.MAC.MacVariables();
    }
}
