// Stand-in for the host platform's data model: DataDictionary (Keysight.SA.Data). Stores what it
// is given under a name; a name it does not hold is looked up in its parents while SearchUpper is set, else gives null.
// A dictionary added to another gets it as its parent. A recall renames the keys its key conversion
// table lists. The static names are those of dependency infos that rules name as superiors.
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public class DataDictionary : IDataDictionary, BriroDor.Serialize.ISaveRecallable
    {
        public const string CarrierAllocation = "CarrierAllocation";
        public const string ChanRbwFilterTypeDepInfoBTS = "ChanRbwFilterTypeDepInfoBTS";
        public const string ChanRbwFilterTypeDepInfoMS = "ChanRbwFilterTypeDepInfoMS";
        public const string InnerOffsetStateDepInfo_BTS = "InnerOffsetStateDepInfo_BTS";
        public const string InnerOffsetStateDepInfo_MS = "InnerOffsetStateDepInfo_MS";
        public const string NonContiguousMeasRegionDepInfo = "NonContiguousMeasRegionDepInfo";
        public const string OffsetStateDepInfo_BTS = "OffsetStateDepInfo_BTS";
        public const string OffsetStateDepInfo_MS = "OffsetStateDepInfo_MS";

        public List<string> NonClippingList { get; } = new List<string>();
        public IDictionary<string, string> KeyConversionTable { get; set; }

        public static Hashtable DoGetDataCollection(IDataDictionary data) { return data?.GetDataCollection(null); }
        public static void DoSetDataCollection(IDataDictionary data, Hashtable collection, bool p2 = false) { data?.SetDataCollection(collection); }

        public static Hashtable GetDataCollection(IDataDictionary data, IEnumerable keys) { return GetDataCollectionWithNoConversion(data, keys, null); }

        public static Hashtable GetDataCollectionWithNoConversion(IDataDictionary data, IEnumerable keys, object policy)
        {
            Hashtable all = data?.GetDataCollection(policy) ?? new Hashtable();
            if (keys == null) return all;
            var result = new Hashtable();
            foreach (object k in keys) if (k != null && all.ContainsKey(k)) result[k] = all[k];
            return result;
        }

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
        public event EventHandler Recalling;

        public object this[string key]
        {
            get { return key == null ? null : _items.ContainsKey(key) || !SearchUpper || Parent == null ? _items[key] : Parent[key]; }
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
        public bool ContainsKey(string key) { return Contains(key); }
        public object SafeGet(string key) { return this[key]; }

        // With searchUpper the parent dictionaries are searched too.
        public bool Contains(string key, bool searchUpper) { return Contains(key) || searchUpper && Parent != null && Parent.Contains(key, true); }
        public object SafeGet(string key, bool searchUpper) { return searchUpper ? FindUpper(key) : key == null ? null : _items[key]; }
        public T SafeGet<T>(string key) { return this[key] is T t ? t : default(T); }
        public T SafeGetIfExists<T>(string key) { return SafeGet<T>(key); }

        public T SafeGetValue<T>(string key)
        {
            object o = this[key];
            // Asked for the kind of object it holds (a parameter), it hands the object itself.
            if (o is T held) return held;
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

        // While set (the default), a name this dictionary lacks is looked up in its parents.
        public bool SearchUpper { get; set; } = true;

        private object FindUpper(string key)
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

        Hashtable BriroDor.Serialize.ISaveRecallable.GetDataCollection(Keysight.Ccl.Api.UI.Scpi.StateCongregationPolicy policy) { return GetDataCollection(policy); }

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
                string key = (string)e.Key, renamed;
                if (KeyConversionTable != null && KeyConversionTable.TryGetValue(key, out renamed)) key = renamed;
                object target = this[key];
                if (target is IDataObject d) d.Value = e.Value;
                else if (target is DataDictionary child && e.Value is Hashtable h) child.SetDataCollection(h);
            }
            Recalled?.Invoke(this, EventArgs.Empty);
        }

        public IDictionaryEnumerator GetEnumerator() { return _items.GetEnumerator(); }

        // As a plain dictionary its keys are the setting names.
        object IDictionary.this[object key] { get { return this[key as string]; } set { Add((string)key, value); } }
        void IDictionary.Add(object key, object value) { Add((string)key, value); }
        bool IDictionary.Contains(object key) { return Contains(key as string); }
        void IDictionary.Remove(object key) { if (key is string k) Remove(k); }
        ICollection IDictionary.Values { get { return _items.Values; } }
        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { _items.CopyTo(array, index); }
        object ICollection.SyncRoot { get { return _items.SyncRoot; } }
        bool ICollection.IsSynchronized { get { return false; } }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
