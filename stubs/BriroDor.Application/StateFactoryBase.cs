// Stand-in for the host platform's services: StateFactoryBase (BriroDor.Application).
using System.Linq;
namespace BriroDor.Application
{
    public class StateFactoryBase : global::Keysight.SA.Data.SettingMeta
    {
        readonly global::System.Collections.Generic.List<object> _parameters = new global::System.Collections.Generic.List<object>();
        static readonly global::System.Collections.Generic.Dictionary<object, global::System.Collections.Generic.List<string>> _scpiCommands = new global::System.Collections.Generic.Dictionary<object, global::System.Collections.Generic.List<string>>();
        protected const double GigaHertzToHertz = 1e9;
        public StateFactoryBase() : this(null) { }
        public StateFactoryBase(string key)
        {
            Key = key;
            var manager = StateFactoryManager.Current;
            if (manager != null) { DataDictionary = manager.DataDictionary; _scpiExtender = manager.ScpiExtender; _setUpBy = manager; }
        }
        public string Key { get; set; }
        public global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
        // Its own extender, holding the commands of its settings, passes them on to the one it was handed (none: no extender).
        public global::Keysight.SA.AppCommon.ScpiExtender _scpiExtender { get => _ownExtender.Forward == null ? null : _ownExtender; set => _ownExtender.Forward = value; }
        readonly global::Keysight.SA.AppCommon.ScpiExtender _ownExtender = new global::Keysight.SA.AppCommon.ScpiExtender();
        public global::System.Collections.Generic.IList<object> Parameters => _parameters;
        public void Add(object parameter) { if (parameter != null && !_parameters.Contains(parameter)) _parameters.Add(parameter); }
        // Remote commands given to a parameter: the first is its command, the others (a second command, an alias) answer as well.
        public static global::System.Collections.Generic.IList<string> GetScpiCommands(object parameter)
        {
            lock (_scpiCommands) return _scpiCommands.TryGetValue(parameter, out var l) ? l.ToArray() : new string[0];
        }
        // The settings given remote commands, in the order they were given them (the host joins them).
        internal static object[] ScpiRegistered() { lock (_scpiCommands) return _scpiCommands.Keys.ToArray(); }
        internal static void RegisterScpi(object parameter, string command, bool alias)
        {
            if (parameter == null || command == null) return;
            lock (_scpiCommands)
            {
                if (!_scpiCommands.TryGetValue(parameter, out var l)) _scpiCommands[parameter] = l = new global::System.Collections.Generic.List<string>();
                if (!l.Contains(command)) l.Add(command);
            }
        }
        public void SetScpiCommand(object parameter, string command, bool a2 = false, bool a3 = false, bool a4 = false, bool customerVisible = true, bool displayable = true, bool append = false, bool suppress = false,
            bool isCmdOnly = false, bool isQueryOnly = false, bool isQueryable = true, bool doQuery = true, bool doWrite = true) { RegisterScpi(parameter, command, append); _ownExtender.Keep(parameter, command, append); }
        public void SetScpiCommandAlias(object parameter, string command, bool a2 = false, bool a3 = false, bool a4 = false, bool customerVisible = true, bool displayable = true) { RegisterScpi(parameter, command, true); _ownExtender.Keep(parameter, command, true); }
        // The parameters given remote commands; removing one takes its commands away.
        public ScpiCommandTable ScpiTable => new ScpiCommandTable(_scpiExtender);
        public sealed class ScpiCommandTable
        {
            readonly global::Keysight.SA.AppCommon.ScpiExtender _extender;
            public ScpiCommandTable(global::Keysight.SA.AppCommon.ScpiExtender extender) { _extender = extender; }
            public void Remove(object parameter)
            {
                if (parameter == null) return;
                lock (_scpiCommands) _scpiCommands.Remove(parameter);
                _extender?.ScpiTable.Remove(parameter);
                _extender?.Forward?.ScpiTable.Remove(parameter);
            }
        }
        public void SuppressAmbiguousMnemonicCollisionWarning(object parameter) { }
        // Presets every element of the array (or of each array given) to the value, or to the value at its index.
        public static void PresetParameterArray(object parameterArray, object value)
        {
            if (parameterArray is global::System.Array arrays)
            {
                foreach (var a in arrays) PresetParameterArray(a, value);
                return;
            }
            int i = 0;
            foreach (var element in Elements(parameterArray))
            {
                var v = value is global::System.Array values ? (i < values.Length ? values.GetValue(i) : null) : value;
                if (v != null) { SetProperty(element, "DefaultValue", v); SetProperty(element, "Value", v); }
                i++;
            }
        }
        static global::System.Collections.IEnumerable Elements(object parameterArray) => parameterArray as global::System.Collections.IEnumerable ?? new object[0];
        static void SetProperty(object target, string name, object value)
        {
            // Through the element's data object facet: a typed element hides Value and DefaultValue under its own type.
            if (!(target is global::Keysight.SA.Data.IDataObject element)) return;
            try { if (name == "Value") element.Value = value; else element.DefaultValue = value; } catch (global::System.InvalidCastException) { }
        }
        // The values of the array's elements, the first count of them when a count is given.
        public T[] GetValues<T>(global::Keysight.SA.Data.IParameterArray<T> array) => GetValues(array, int.MaxValue);
        public T[] GetValues<T>(global::Keysight.SA.Data.IParameterArray<T> array, int count)
        {
            var result = new global::System.Collections.Generic.List<T>();
            foreach (var element in Elements(array))
            {
                if (result.Count >= count) break;
                var v = (element as global::Keysight.SA.Data.IDataObject)?.Value;
                result.Add(v is T t ? t : default);
            }
            return result.ToArray();
        }
        public virtual void Dispose() { _parameters.Clear(); }
        protected virtual void InitializeFactory() { }
        public bool SkipDataCollect { get; set; }
        // The manager being set up when this factory was built; it handed over its dictionary and extender.
        internal StateFactoryManager _setUpBy;
        bool _initialized;
        internal void Initialize() { if (_initialized) return; _initialized = true; InitializeFactory(); }
        // The settings this factory added and those its fields hold, alone or in arrays.
        internal global::System.Collections.Generic.IEnumerable<global::Keysight.SA.Data.ISetting> Settings()
        {
            var found = new global::System.Collections.Generic.List<object>(_parameters);
            const global::System.Reflection.BindingFlags flags = global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public
                | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly;
            for (var t = GetType(); t != typeof(StateFactoryBase); t = t.BaseType)
                foreach (var f in t.GetFields(flags)) found.Add(f.GetValue(this));
            return found.SelectMany(o => o is global::System.Array a ? a.Cast<object>() : new[] { o }).OfType<global::Keysight.SA.Data.ISetting>().Distinct();
        }
    }
}
