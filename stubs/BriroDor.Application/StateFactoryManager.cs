// Stand-in for the host platform's services: StateFactoryManager (BriroDor.Application).
// Keeps a measurement's state factories in the order they are added, hands each the data dictionary
// and SCPI extender (also to a factory built while the manager is being set up), initializes it, stores its keyed
// settings in the data dictionary, and keeps the parameter names each factory is subscribed to.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Application
{
    public class StateFactoryManager : System.IDisposable
    {
        readonly List<StateFactoryBase> _factories = new List<StateFactoryBase>();
        readonly Dictionary<StateFactoryBase, HashSet<string>> _subscriptions = new Dictionary<StateFactoryBase, HashSet<string>>();
        public StateFactoryManager() { }
        public StateFactoryManager(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::Keysight.SA.AppCommon.ScpiExtender scpiExtender)
        {
            DataDictionary = dataDictionary;
            ScpiExtender = scpiExtender;
            _outer = _current;
            _current = this;
        }
        public global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; }
        public global::Keysight.SA.AppCommon.ScpiExtender ScpiExtender { get; }
        public IList<StateFactoryBase> Factories => _factories.AsReadOnly();

        public void Add(StateFactoryBase factory, bool subscribe = true, bool enableOnly = false, bool wantDefaultsIssued = false)
        {
            if (factory == null || _factories.Contains(factory)) return;
            bool handOver = factory._setUpBy != null && factory._setUpBy != this;
            if (factory.DataDictionary == null || handOver) factory.DataDictionary = DataDictionary;
            if (factory._scpiExtender == null || handOver) factory._scpiExtender = ScpiExtender;
            _factories.Add(factory);
            factory.Initialize();
            Register(factory);
            _subscriptions[factory] = new HashSet<string>();
            if (subscribe) foreach (var p in factory.Parameters) { var n = NameOf(p); if (n != null) _subscriptions[factory].Add(n); }
        }
        static string NameOf(object parameter) => parameter?.GetType().GetProperty("Name")?.GetValue(parameter) as string;

        public void Subscribe(StateFactoryBase factory, string[] names)
        {
            if (!_subscriptions.TryGetValue(factory, out var set)) return;
            foreach (var n in names) set.Add(n);
        }
        public IEnumerable<string> SubscribedNames(StateFactoryBase factory) => _subscriptions.TryGetValue(factory, out var set) ? set.ToArray() : new string[0];
        public void Unsubscribe(string name) { foreach (var set in _subscriptions.Values) set.Remove(name); }
        public void Unsubscribe(string[] names) { foreach (var n in names) Unsubscribe(n); }
        public void Unsubscribe(ICollection names) { foreach (var n in names) Unsubscribe(n as string); }
        public void Remove(string key)
        {
            foreach (var f in _factories.Where(f => f.Key == key).ToList()) { _factories.Remove(f); _subscriptions.Remove(f); }
        }
        public void Dispose()
        {
            foreach (var f in _factories) f.Dispose();
            _factories.Clear();
            _subscriptions.Clear();
            if (_current == this) _current = _outer;
        }
        // A manager made while another is current hands the current place back to it when disposed.
        [System.ThreadStatic] static StateFactoryManager _current;
        readonly StateFactoryManager _outer;
        internal static StateFactoryManager Current => _current;
        // Stores each keyed setting of the factory in the dictionary, unless the dictionary holds that key already
        // or finds this very setting in a parent; a later factory of the same manager that gives a key again replaces it.
        void Register(StateFactoryBase factory)
        {
            if (DataDictionary == null) return;
            foreach (var s in factory.Settings())
            {
                if (string.IsNullOrEmpty(s.Key) || DataDictionary.SafeGet(s.Key, true) == s) continue;
                if (!DataDictionary.Contains(s.Key)) { DataDictionary.Add(s.Key, s); _registered.Add(s.Key); }
                else if (_registered.Contains(s.Key) && DataDictionary is global::Keysight.SA.Data.DataDictionary d) d[s.Key] = s;
            }
        }
        readonly HashSet<string> _registered = new HashSet<string>();
    }
}
