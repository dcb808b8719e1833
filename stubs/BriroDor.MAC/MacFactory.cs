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
            return new MacSyncEngine(Create(typeName, args));
        }

        public BriroDor.Instrument.Shared.ErrorsAndWarningsTable GetErrorsAndWarnignsTable() => _errorsAndWarnings;

        private static System.Type[] EngineTypes()
        {
            try { return typeof(MacFactory).Assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types; }
        }

        // The engine's constructor takes the arguments given; those it has beyond them take their defaults.
        private static object Create(string typeName, params object[] args)
        {
            var type = typeof(MacFactory).Assembly.GetType(typeName, false);
            if (type == null)
            {
                int dot = typeName.LastIndexOf('.');
                if (dot > 0) type = typeof(MacFactory).Assembly.GetType(typeName.Substring(0, dot) + "+" + typeName.Substring(dot + 1), false);
            }
            // An engine that the platform names under its engines' namespace but that the code declares in another one.
            if (type == null) type = System.Array.Find(EngineTypes(), t => t != null && t.Name == typeName.Substring(typeName.LastIndexOf('.') + 1) && typeof(MacEngineBase).IsAssignableFrom(t));
            // An engine the platform names by its namespace that the stand-ins keep in a namespace below it.
            if (type == null)
            {
                int dot = typeName.LastIndexOf('.');
                string space = typeName.Substring(0, System.Math.Max(dot, 0)) + ".", name = typeName.Substring(dot + 1);
                System.Type[] types;
                try { types = typeof(MacFactory).Assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(e.Types, t => t != null)); }
                type = System.Linq.Enumerable.FirstOrDefault(types, t => t.Name == name && (t.Namespace ?? "").StartsWith(space));
            }
            if (type == null) throw new System.ArgumentException("No engine named " + typeName, nameof(typeName));
            args = args ?? new object[0];
            foreach (var constructor in type.GetConstructors())
            {
                var parameters = constructor.GetParameters();
                if (parameters.Length == 0 || parameters.Length < args.Length) continue;
                var values = new object[parameters.Length];
                bool fits = true;
                for (int i = 0; i < parameters.Length && fits; i++)
                {
                    var t = parameters[i].ParameterType;
                    if (i < args.Length && (args[i] == null ? !t.IsValueType : t.IsInstanceOfType(args[i]))) values[i] = args[i];
                    else if (i < args.Length) fits = false;
                    else values[i] = t.IsValueType ? System.Activator.CreateInstance(t) : null;
                }
                if (fits && (type.GetConstructor(System.Type.EmptyTypes) == null || args.Length > 0)) return constructor.Invoke(values);
            }
            return System.Activator.CreateInstance(type);
        }
    }
}
