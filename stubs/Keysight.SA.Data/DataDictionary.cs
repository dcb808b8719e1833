// Stand-in for the host platform's data model: DataDictionary (Keysight.SA.Data). Stores what it
// is given under a name; a lookup of a name it does not hold (or of another type) gives null.
// A dictionary added to another gets it as its parent.
using System;
using System.Collections;
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public class DataDictionary : IDataDictionary
    {
        private readonly Hashtable _items = new Hashtable();

        public DataDictionary() { }
        public DataDictionary(string name) { Name = name; }

        public string Name { get; set; }
        public IDataDictionary Parent { get; set; }
        public ICollection Keys { get { return _items.Keys; } }
        public int Count { get { return _items.Count; } }
        public event EventHandler Presetting;
        public event EventHandler Presetted;
        public event EventHandler Recalled;

        public object this[string key]
        {
            get { return key == null ? null : _items[key]; }
            set { Add(key, value); }
        }

        public void Add(string key, object value)
        {
            _items[key] = value;
            if (value is IDataDictionary child && child != this) child.Parent = this;
        }

        public void Remove(string key) { _items.Remove(key); }
        public void Clear() { _items.Clear(); }
        public bool Contains(string key) { return key != null && _items.ContainsKey(key); }
        public object SafeGet(string key) { return this[key]; }
        public T SafeGet<T>(string key) { return this[key] is T t ? t : default(T); }
        public T SafeGetIfExists<T>(string key) { return SafeGet<T>(key); }

        public T SafeGetValue<T>(string key)
        {
            object o = this[key];
            if (o is IDataObject d) o = d.Value;
            return o == null ? default(T) : Parameter.ConvertTo<T>(o);
        }

        public T SafeVGetEnum<T>(string key) { return SafeGetValue<T>(key); }
        public bool SafeVGetBool(string key) { return SafeGetValue<bool>(key); }
        public int SafeVGetInt(string key) { return SafeGetValue<int>(key); }
        public double SafeVGetDouble(string key) { return SafeGetValue<double>(key); }

        public object SafeBind(string key, Type type)
        {
            object o = this[key];
            return o != null && (type == null || type.IsInstanceOfType(o)) ? o : null;
        }

        public object SearchUpper(string key)
        {
            for (IDataDictionary d = this; d != null; d = d.Parent)
                if (d.Contains(key)) return d[key];
            return null;
        }

        public void Preset()
        {
            Presetting?.Invoke(this, EventArgs.Empty);
            foreach (DictionaryEntry e in _items)
            {
                if (e.Value is ISetting s) s.Preset();
                else if (e.Value is DataDictionary d) d.Preset();
            }
            Presetted?.Invoke(this, EventArgs.Empty);
        }

        public Hashtable GetDataCollection(object policy)
        {
            var collection = new Hashtable();
            foreach (DictionaryEntry e in _items)
            {
                if (e.Value is IDataObject d) collection[e.Key] = d.Value;
                else if (e.Value is DataDictionary child) collection[e.Key] = child.GetDataCollection(policy);
            }
            return collection;
        }

        public void SetDataCollection(Hashtable collection)
        {
            foreach (DictionaryEntry e in collection)
            {
                object target = this[(string)e.Key];
                if (target is IDataObject d) d.Value = e.Value;
                else if (target is DataDictionary child && e.Value is Hashtable h) child.SetDataCollection(h);
            }
            Recalled?.Invoke(this, EventArgs.Empty);
        }

        public IDictionaryEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
