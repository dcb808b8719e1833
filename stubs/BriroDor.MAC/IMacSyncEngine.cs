// Stand-in for the host platform's measurement engines: IMacSyncEngine (BriroDor.MAC), an engine run
// synchronously; MacSyncEngine runs the engine it wraps and shares its variables.
namespace BriroDor.MAC
{
    public interface IMacSyncEngine : IMacEngine
    {
        new IVariables Variables { get; }
        object WrappedEngine { get; }
        System.Type WrappedEngineType { get; }
        bool Execute();
        void AddParentArrayManagerObserver(IArrayManagerObserver observer);
        void Dispose();
    }

    public class MacSyncEngine : IMacSyncEngine, global::BriroDor.Utils.IArrayManager
    {
        private readonly IVariables _variables;
        private IArrayManagerObserver _parentObserver;

        public MacSyncEngine(object engine)
        {
            WrappedEngine = engine;
            _variables = engine?.GetType().GetProperty("Variables")?.GetValue(engine) as IVariables ?? new MacVariables();
        }

        public bool Enabled { get; set; } = true;
        public IVariables Variables => _variables;
        public object WrappedEngine { get; private set; }
        public System.Type WrappedEngineType => WrappedEngine?.GetType();

        public bool Execute()
        {
            var run = WrappedEngineType?.GetMethod("Execute", System.Type.EmptyTypes);
            if (run == null) return false;
            var result = run.Invoke(WrappedEngine, null);
            return !(result is bool ok) || ok;
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver observer) { _parentObserver = observer; }

        public void Dispose()
        {
            (WrappedEngine as System.IDisposable)?.Dispose();
            WrappedEngine = null;
        }
    }
}
