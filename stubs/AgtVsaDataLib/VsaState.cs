// Stand-in for the host platform's VSA engine: VsaState (AgtVsaDataLib), the engine's keyed
// state store. It keeps each value under its key with a mark and a change flag.
using System.Collections.Generic;
using System.Linq;

namespace AgtVsaDataLib
{
    public class VsaState : TallalorVsaDataLib.VsaState
    {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();
        private readonly HashSet<string> _marked = new HashSet<string>();
        private readonly HashSet<string> _changed = new HashSet<string>();
        private readonly Dictionary<string, System.Runtime.InteropServices.GCHandle> _pinned = new Dictionary<string, System.Runtime.InteropServices.GCHandle>();

        public object get_Item(string key) { return this[key]; }
        public void set_Item(string key, object value) { this[key] = value; }
        [System.Runtime.CompilerServices.IndexerName("Value")]
        public object this[string key]
        {
            get { object v; return _items.TryGetValue(key, out v) ? v : null; }
            set
            {
                object old;
                if (EnableChanged && (!_items.TryGetValue(key, out old) || !Equals(old, value))) _changed.Add(key);
                _items[key] = value;
            }
        }

        public bool DefaultSetOnGet { get; set; }
        public bool EnableChanged { get; set; } = true;
        public bool ChangeAll { set { if (value) _changed.UnionWith(_items.Keys); else _changed.Clear(); } }

        public bool Exists(string key) { return _items.ContainsKey(key); }
        public bool TryGetItem(string key, out object pItem) { return _items.TryGetValue(key, out pItem); }
        public object Keys() { return _items.Keys.ToArray(); }
        public void Remove(string key) { _items.Remove(key); _marked.Remove(key); _changed.Remove(key); }
        public void RemoveAll() { _items.Clear(); _marked.Clear(); _changed.Clear(); }

        public bool get_Change(string key) { return _changed.Contains(key); }
        public void set_Change(string key, bool pVal) { if (pVal) _changed.Add(key); else _changed.Remove(key); }
        public bool get_Mark(string key) { return _marked.Contains(key); }
        public void set_Mark(string key, bool pVal) { if (pVal) _marked.Add(key); else _marked.Remove(key); }
        public object MarkKeys(bool bMark) { return _items.Keys.Where(k => _marked.Contains(k) == bMark).ToArray(); }
        public void SetMarkItem(string key, bool newMark, object newVal) { this[key] = newVal; set_Mark(key, newMark); }
        public bool SetEnableChanged(bool bEnableChanged) { bool old = EnableChanged; EnableChanged = bEnableChanged; return old; }

        private T Get<T>(string key, T defVal)
        {
            object v;
            if (!_items.TryGetValue(key, out v) || v == null)
            {
                if (DefaultSetOnGet) this[key] = defVal;
                return defVal;
            }
            if (v is T) return (T)v;
            try { return (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return defVal; }
        }
        public string get_StrItem(string key, string defVal) { object v = this[key]; return v == null ? Get(key, defVal) : System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }
        public double get_DblItem(string key, double defVal) { return Get(key, defVal); }
        public float get_FltItem(string key, float defVal) { return Get(key, defVal); }
        public int get_LongItem(string key, int defVal) { return Get(key, defVal); }
        public short get_ShrtItem(string key, short defVal) { return Get(key, defVal); }
        public bool get_BoolItem(string key, bool defVal) { return Get(key, defVal); }
        public object get_UnkItem(string key, object defVal) { return Get(key, defVal); }
        public object get_ItemArrayRef(string key) { return this[key] as System.Array; }

        public void CopyTo(IState toState) { foreach (var kv in _items) toState[kv.Key] = kv.Value; }
        public void CopyRemoveTo(IState toState) { CopyTo(toState); RemoveAll(); }
        public void CopyMarkTo(bool bMark, IState toState) { foreach (var kv in _items) if (_marked.Contains(kv.Key) == bMark) toState[kv.Key] = kv.Value; }

        public string get_SubKey(string key, string sSubKey, int index) { return index > 1 ? key + "." + sSubKey + index : key; }
        public void RemoveSubkey(string base_key, string SubKey, int index) { Remove(get_SubKey(base_key, SubKey, index)); }

        // Allocates an array of the given VARTYPE (2 short, 3 int, 4 float, 5 double, 8 string, 11 bool) under the key.
        public void ItemArrayDataSet(string key, short iDataType, int nCount)
        {
            switch (iDataType)
            {
                case 2: this[key] = new short[nCount]; break;
                case 3: this[key] = new int[nCount]; break;
                case 4: this[key] = new float[nCount]; break;
                case 8: this[key] = new string[nCount]; break;
                case 11: this[key] = new bool[nCount]; break;
                default: this[key] = new double[nCount]; break;
            }
        }
        // Pins the array kept under the key until UnaccessPointer.
        public long get_AccessPointer(string key)
        {
            var arr = this[key] as System.Array;
            if (arr == null) return 0;
            UnaccessPointer(key);
            var h = System.Runtime.InteropServices.GCHandle.Alloc(arr, System.Runtime.InteropServices.GCHandleType.Pinned);
            _pinned[key] = h;
            return h.AddrOfPinnedObject().ToInt64();
        }
        public void UnaccessPointer(string key)
        {
            System.Runtime.InteropServices.GCHandle h;
            if (_pinned.TryGetValue(key, out h)) { h.Free(); _pinned.Remove(key); }
        }
    }
}
