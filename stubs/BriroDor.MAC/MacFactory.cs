// Stand-in for the host platform's measurement engines: MacFactory (BriroDor.MAC) makes an engine from its
// type name among the engine stand-ins; a sync engine wraps the engine it makes.
namespace BriroDor.MAC
{
    public class MacFactory
    {
        private readonly BriroDor.Instrument.Shared.ErrorsAndWarningsTable _errorsAndWarnings = new BriroDor.Instrument.Shared.ErrorsAndWarningsTable();

        public object CreateMeasurement(string typeName, string name, object science) => Create(typeName);
        public object CreateMeasurement(string typeName, string name, object science, object owner) => Create(typeName);

        public IMacSyncEngine CreateSyncMeasurement(string typeName, string name, string science, params object[] args)
        {
            return new MacSyncEngine(Create(typeName));
        }

        public BriroDor.Instrument.Shared.ErrorsAndWarningsTable GetErrorsAndWarnignsTable() => _errorsAndWarnings;

        private static object Create(string typeName)
        {
            var type = typeof(MacFactory).Assembly.GetType(typeName, false);
            if (type == null)
            {
                int dot = typeName.LastIndexOf('.');
                if (dot > 0) type = typeof(MacFactory).Assembly.GetType(typeName.Substring(0, dot) + "+" + typeName.Substring(dot + 1), false);
            }
            if (type == null) throw new System.ArgumentException("No engine named " + typeName, nameof(typeName));
            return System.Activator.CreateInstance(type);
        }
    }
}
