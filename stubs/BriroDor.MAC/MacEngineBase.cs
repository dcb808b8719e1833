// Stand-in for the host platform's measurement engines and signal processing: MacEngineBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacEngineBase : IMacEngine
    {
        public event System.EventHandler Completed;
        public void Abort() { }
        public void AddParentArrayManagerObserver(object p0) { }
        public void Execute() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public void Initialize(BriroDor.MAC.IMac p0) { }
        public bool Enabled { get; set; }
        public BriroDor.MAC.IVariables Variables { get; set; } = new BriroDor.MAC.MacVariables();
    }
}
