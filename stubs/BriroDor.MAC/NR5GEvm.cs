// Stand-in for the host platform's measurement engines and signal processing: NR5GEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class NR5GEvm
    {
        public event System.EventHandler Completed;
        public event System.Action<int> DoTraceUpdateOnChanged;
        public void Abort() { }
        public void AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver p0) { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize() { }
        public void Setup() { }
        public System.Collections.Generic.List<object> AcqConfigs { get; set; }
        public double ActualAquisitionTime { get; set; }
        public object[] BebopOutputList { get; set; }
        public string BebopServer { get; set; }
        public string DataSourceLocation { get; set; }
        public object DataSourceLocationType { get; set; }
        public object DataSourceSimulationType { get; set; }
        public System.Collections.Generic.List<object> DemodSettings { get; set; }
        public bool Enabled { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public string PhysicsServerLocation { get; set; }
        public object PlatformDatabase { get; set; }
    }
}
