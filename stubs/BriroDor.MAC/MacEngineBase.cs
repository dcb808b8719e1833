// Stand-in for the host platform's measurement engines and signal processing: MacEngineBase (BriroDor.MAC),
// the base of the engines: setup, execute (raises Completed), abort, and its variables.
namespace BriroDor.MAC
{
    public class MacEngineBase : BriroDor.Instrument.Shared.DisposableMarshalByRefBase, IMacEngine, IMac
    {
        public event System.EventHandler Completed;
        protected void OnCompleted() { Completed?.Invoke(this, System.EventArgs.Empty); }
        public virtual void Setup() { }
        public virtual void Execute() { OnCompleted(); }
        public virtual void Abort() { }
        public virtual void Initialize(object p0) { }
        public virtual void Initialize() { }
        public BriroDor.MAC.ArrayManagerObserver ParentArrayManagerObserver { get; private set; }
        public void AddParentArrayManagerObserver(object observer) { ParentArrayManagerObserver = observer as BriroDor.MAC.ArrayManagerObserver; }
        void IMac.AddParentArrayManagerObserver(BriroDor.MAC.ArrayManagerObserver observer) { ParentArrayManagerObserver = observer; }
        public bool Enabled { get; set; }
        // An engine's variables are its settings: a variable named like one of its properties is that property.
        private BriroDor.MAC.IVariables _variables;
        public BriroDor.MAC.IVariables Variables { get => _variables ?? (_variables = new BriroDor.MAC.MacVariables(this)); set => _variables = value; }
    }
}
