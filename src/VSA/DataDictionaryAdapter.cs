/*
 * Presents an IDataDictionary through the AgtVsaDataLib.IState interface, so measurement code can
 * read and write values by string key while per-key ValueAttr flags are kept in a side table.
 * Reads and writes go through the string indexer: proxy keys are handed to a ParamProxy first, key
 * maps then rename a caller's key to the stored key, and keys of the form TraceN.item address
 * element N-1 of an array parameter stored under Trace.item. Writes are dispatched by the runtime
 * type of the value to typed setters, which reuse or create parameter objects, skip unchanged
 * values and flag the key Change. Reads flag the key Get and turn parameters back into plain
 * values, narrowing to float or short when a parameter's accuracy or range calls for it. Removal
 * is logical: a Remove flag hides a key from the indexer and from key lists until it is written
 * again.
 */
#region Using Directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Collections.Generic;

using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using AgtVsaDataLib;
using Keysight.SA.Data;
using BriroDor.Utils;
#endregion

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// An adapter class for the IDataDictionary. With flags for state changed indication. Allows
    /// measurement code to use the data dictionary, which is the intended mechanism for data
    /// storage.
    /// </summary>
    public class DataDictionaryAdapter : VsaMeasInterfaceBase, AgtVsaDataLib.IState, IEnumerable
    {
        #region ValueAttr
        /// <summary>
        /// Per-key status bits stored in _oAttr; several can be set at once. All (-1) has every bit
        /// set and is passed with false to clear every bit in one call.
        /// </summary>
        [FlagsAttribute]
        public enum ValueAttr
        {
            None = 0,
            Mark = 0x01,
            Change = 0x02,
            Set = 0x04,
            Get = 0x08,
            Enable = 0x10,
            Protect = 0x20,
            /// <summary>
            /// Marks a key as logically deleted: DoesContain and Keys() ignore it, and the next
            /// write through SetValue clears it again.
            /// </summary>
            Remove = 0x40,
            //
            All = (-1),
        }
        #endregion
        #region Private class StrCompare
        /// <summary>
        /// Orders keys by ordinal character codes, independent of culture, so for example "Z" sorts
        /// before "a". The object overload compares the ToString() results.
        /// </summary>
        protected class StrCompare : IComparer, IComparer<string>
        {
            public int Compare(Object x, Object y)
            {
                return Compare(x.ToString(), y.ToString());
            }
            public int Compare(string x, string y)
            {
                return string.CompareOrdinal(x, y);
            }
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Underlying store of parameter objects; every value written through the indexer ends up
        /// here unless a proxy handles the key.
        /// </summary>
        private IDataDictionary _oDict;
        /// <summary>
        /// Maps a key, after MappedKey translation, to its boxed ValueAttr flags; a key with no
        /// entry reads as None.
        /// </summary>
        private Hashtable _oAttr;
        /// <summary>
        /// Holds the last value returned by get_ItemArrayRef for each key; only RemoveAll clears
        /// it.
        /// </summary>
        private Hashtable _oArrayRef;

        /// <summary>
        /// Only stored and returned through EnableChanged and SetEnableChanged.
        /// </summary>
        bool _isEnableChanged = true;
        /// <summary>
        /// When true, the get_*Item helpers write their default value back through the indexer
        /// whenever they fall back to it.
        /// </summary>
        bool _isDefaultSetOnGet = true;
        /// <summary>
        /// Reverse map from a proxy's Parameter.Key to the vsaKey it was registered under; filled
        /// by AddParamProxy when translation is requested.
        /// </summary>
        Dictionary<string, string> _proxyKeys = new Dictionary<string, string>();

        private VsaMeasurementBase _oMeas;
        /// <summary>
        /// Keys served by a ParamProxy; the indexer passes reads and writes of these keys to the
        /// proxy's Value instead of the dictionary.
        /// </summary>
        private Dictionary<string, ParamProxy> _paramProxies;
        /// <summary>
        /// Maps a caller's key to the dictionary key actually used for storage.
        /// </summary>
        private Dictionary<string, string> _keyMaps;
        /// <summary>
        /// Extra names appended to the list returned by Keys().
        /// </summary>
        private StringCollection _parentKeys;
        /// <summary>
        /// How long BeginAccess waits for the shared lock before giving up.
        /// </summary>
        private const int AccessTimeoutMs = 50; // in milliseconds
        #endregion
        #region Constructor
        /// <summary>
        /// Both constructors start with empty attribute, proxy and map tables; this one also keeps
        /// the measurement in _oMeas.
        /// </summary>
        public DataDictionaryAdapter(IDataDictionary oDict, VsaMeasurementBase oMeas)
            : base(oMeas.ScpiName)
        {
            _oDict = oDict;
            _oMeas = oMeas;
            _oAttr = new Hashtable();
            _oArrayRef = new Hashtable();
            _paramProxies = new Dictionary<string, ParamProxy>();
            _keyMaps = new Dictionary<string, string>();
            _parentKeys = new StringCollection();
        }
        /// <summary>
        /// Same as the constructor above, except that _oMeas is left null.
        /// </summary>
        public DataDictionaryAdapter(IDataDictionary oDict, VsaMeasurementBaseEx oMeas)
            : base(oMeas.ScpiName)
        {
            _oDict = oDict;
            _oAttr = new Hashtable();
            _oArrayRef = new Hashtable();
            _paramProxies = new Dictionary<string, ParamProxy>();
            _keyMaps = new Dictionary<string, string>();
            _parentKeys = new StringCollection();
        }
        #endregion
        #region Properties
        public IDataDictionary DataDictionary
        {
            get { return _oDict; }
        }
        /// <summary>
        /// These properties return the live internal tables, so changes made through them affect
        /// lookups immediately.
        /// </summary>
        internal Hashtable Attributes
        {
            get { return _oAttr; }
        }
        internal Dictionary<string, string> ProxyKeys
        {
            get { return _proxyKeys; }
        }
        internal Dictionary<string, ParamProxy> ParamProxies
        {
            get { return _paramProxies; }
        }
        internal Dictionary<string, string> KeyMaps
        {
            get { return _keyMaps; }
        }
        internal StringCollection ParentKeys
        {
            get { return _parentKeys; }
        }
        #endregion
        #region VDev key mapping support
        /// <summary>
        /// Adds a key pair to be handled by the data dictionary adapater
        /// </summary>
        /// <param name="vsaKey">Key to be remapped</param>
        /// <param name="keyMap">Key that is mapped to</param>
        public virtual void AddKeyMap(string vsaKey, string keyMap)
        {
            // Dictionary.Add throws ArgumentException if vsaKey is already mapped; call
            // RemoveKeyMap first to change a mapping.
            _keyMaps.Add(vsaKey, keyMap);
        }

        /// <summary>
        /// Removes an existing key mapping
        /// </summary>
        /// <param name="vsaKey">Key to removed from the map</param>
        public virtual void RemoveKeyMap(string vsaKey)
        {
            // Removing a key that has no mapping does nothing.
            _keyMaps.Remove(vsaKey);
        }

        /// <summary>
        /// Returns the key itself when it has no mapping, so the result can always be passed on as
        /// a key.
        /// </summary>
        protected virtual string GetKeyMap(string key)
        {
            if (!_keyMaps.ContainsKey(key))
                return key;

            return _keyMaps[key];
        }

        /// <summary>
        /// Identifies if a specific key is mapped
        /// </summary>
        /// <param name="vsaKey">key name</param>
        /// <returns>Key is mapped</returns>
        public virtual bool ContainsKeyMap(string vsaKey)
        {
            return _keyMaps.ContainsKey(vsaKey);
        }
        #endregion
        #region Trace Support
        /// <summary>
        /// Adds a trace parameter to be handled by the data dictionary adapater
        /// </summary>
        /// <param name="vsaKey">Key to be remapped</param>
        /// <param name="proxy">Proxy that handles the key</param>
        public virtual void AddParamProxy(string vsaKey, ParamProxy proxy)
        {
            AddParamProxy(vsaKey, proxy, true);
        }
        /// <summary>
        /// With doTranslation, the proxy's own parameter key is also recorded in _proxyKeys, so
        /// flags set under that name are stored under vsaKey. _paramProxies is updated first, so a
        /// duplicate parameter key throws with the proxy already registered.
        /// </summary>
        public virtual void AddParamProxy(string vsaKey, ParamProxy proxy, bool doTranslation)
        {
            _paramProxies.Add(vsaKey, proxy);
            if (doTranslation)
                _proxyKeys.Add(proxy.Parameter.Key, vsaKey);
        }

        /// <summary>
        /// Removes an existing parameter proxy
        /// </summary>
        /// <param name="vsaKey">Key to removed from the map</param>
        public virtual void RemoveParamProxy(string vsaKey)
        {
            // The indexer throws KeyNotFoundException if vsaKey was never added, before anything
            // is removed.
            ParamProxy proxy = _paramProxies[vsaKey];
            _paramProxies.Remove(vsaKey);
            if ((proxy != null) && (proxy.Parameter != null))
                _proxyKeys.Remove(proxy.Parameter.Key);
        }

        /// <summary>
        /// Translates a proxy's parameter key back to its vsaKey; any other key comes back
        /// unchanged.
        /// </summary>
        protected virtual string GetProxyKey(string key)
        {
            if (_proxyKeys.ContainsKey(key))
                return _proxyKeys[key];

            return key;
        }
        /// <summary>
        /// Gives the name under which flags are stored, in one translation step: proxy parameter
        /// keys first, then key maps. For example, after AddKeyMap("Span", "Trace.Span"),
        /// MappedKey("Span") is "Trace.Span", while "Trace.Span" maps to itself.
        /// </summary>
        protected virtual string MappedKey(string key)
        {
            if (_proxyKeys.ContainsKey(key))
                return _proxyKeys[key];

            if (_keyMaps.ContainsKey(key))
                return _keyMaps[key];

            return key;
        }
        /// <summary>
        /// Reverse of a key map: returns the first source key whose target equals value, or value
        /// itself when none does. AttrKeys uses it to report stored keys under the caller's names.
        /// </summary>
        public virtual string UnmapKey(string value)
        {
            if (_keyMaps.ContainsValue(value))
            {
                foreach (string key in _keyMaps.Keys)
                    if (value == _keyMaps[key])
                        return key;
            }
            return value;
        }
        /// <summary>
        /// Identifies if a specific key is mapped
        /// </summary>
        /// <param name="vsaKey">key name</param>
        /// <returns>Key is mapped</returns>
        public virtual bool ContainsProxyKey(string vsaKey)
        {
            return _paramProxies.ContainsKey(vsaKey);
        }
        #endregion
        #region Helper Functions
        /// <summary>
        /// Returns en-US number formatting, so conversions use '.' as the decimal separator
        /// whatever the thread culture is; a new CultureInfo is built on each call.
        /// </summary>
        private static IFormatProvider US_IFormatProvider()
        {
            CultureInfo ci = new CultureInfo("en-US");
            return ci.NumberFormat;
        }
        #endregion
        #region INamedVariableDictionary and IState members

        /// <summary>
        /// Counts only entries of the underlying dictionary: proxies and parent keys are not
        /// included, and entries flagged Remove still count.
        /// </summary>
        public int Count
        {
            get
            {
                return _oDict.Count;
            }
        }

        #region Get attribute
        /// <summary>
        /// Reads the flags of a key that is already translated; a null or unknown key gives None
        /// rather than throwing.
        /// </summary>
        private ValueAttr GetAttributeMapped(string key)
        {
            if (key == null)
                return ValueAttr.None;

            if (_oAttr.ContainsKey(key))
                return (ValueAttr)_oAttr[key];
            else
                return ValueAttr.None;
        }
        /// <summary>
        /// Translates the key with MappedKey first, so callers may pass either a proxy parameter
        /// key or a key map source.
        /// </summary>
        private ValueAttr GetAttribute(string key)
        {
            return GetAttributeMapped(MappedKey(key));;
        }
        #endregion

        /// <summary>
        /// True only when every bit of attr is set, so passing a combination of flags requires all
        /// of them.
        /// </summary>
        private bool IsAttribute(string key, ValueAttr attr)
        {
            return ((GetAttribute(key) & attr) == attr);
        }
        public bool get_Set(string key)
        {
            return IsAttribute(key, ValueAttr.Set);
        }
        public bool get_Get(string key)
        {
            return IsAttribute(key, ValueAttr.Get);
        }
        public bool get_Enable(string key)
        {
            return IsAttribute(key, ValueAttr.Enable);
        }
        public bool get_Change(string key)
        {
            return IsAttribute(key, ValueAttr.Change);
        }
        public bool get_Mark(string key)
        {
            return IsAttribute(key, ValueAttr.Mark);
        }
        public bool get_Protect(string key)
        {
            return IsAttribute(key, ValueAttr.Protect);
        }
        /// <summary>
        /// Private; DoesContain, Keys() and the typed setters consult it to hide removed keys or to
        /// force a rewrite.
        /// </summary>
        bool get_Remove(string key)
        {
            return IsAttribute(key, ValueAttr.Remove);
        }
        #region Set attribute
        /// <summary>
        /// Receives a key that is already mapped, before its flags are stored. When no lookup path
        /// knows the key, null is written under it in the dictionary.
        /// </summary>
        private void InitKeyValue(string key)
        {
            if (!_oDict.Contains(key) && !_paramProxies.ContainsKey(key) && !_keyMaps.ContainsKey(key) && !Exists(key) )
            {
                _oDict[key] = null;
            }
        }
        /// <summary>
        /// Sets or clears only the given bits and leaves the others alone. Example: with flags
        /// Get|Change, SetAttribute(k, Change, false) leaves Get.
        /// </summary>
        private void SetAttribute(string key, ValueAttr attr, bool pVal)
        {
            key = MappedKey(key);
            InitKeyValue(key);
            if (pVal)
                _oAttr[key] = GetAttributeMapped(key) | attr;
            else
                _oAttr[key] = GetAttributeMapped(key) & ~attr;
        }
        /// <summary>
        /// Does nothing for keys that Exists does not report. Clearing All first means a removed
        /// key carries only the Remove bit; passing false ends up clearing every flag.
        /// </summary>
        public void set_Remove(string key, bool pVal)
        {
            if (Exists(key))
            {
                SetAttribute(key, ValueAttr.All, false); // Clear all the other bits if we are setting remove.
                SetAttribute(key, ValueAttr.Remove, pVal);
            }
        }
        /// <summary>
        /// Every typed setter calls this after storing a value: it flags the key Change and clears
        /// Remove, which undoes a logical removal.
        /// </summary>
        private void SetValue(string key)
        {
            key = MappedKey(key);
            _oAttr[key] = (GetAttributeMapped(key) | ValueAttr.Change) & ~ValueAttr.Remove;
        }
        public void set_Mark(string key, bool pVal)
        {
            SetAttribute(key, ValueAttr.Mark, pVal);
        }
        /// <summary>
        /// Unlike SetAttribute, setting Change also clears Remove, as SetValue does; clearing
        /// Change leaves the other bits alone.
        /// </summary>
        public void set_Change(string key, bool pVal)
        {
            key = MappedKey(key);
            InitKeyValue(key);
            if (pVal)
                _oAttr[key] = (GetAttributeMapped(key) | ValueAttr.Change) & ~ValueAttr.Remove;
            else
                _oAttr[key] = GetAttributeMapped(key) & ~ValueAttr.Change;
        }
        public void set_Enable(string key, bool pVal)
        {
            SetAttribute(key, ValueAttr.Enable, pVal);
        }
        public void set_Get(string key, bool pVal)
        {
            SetAttribute(key, ValueAttr.Get, pVal);
        }
        public void set_Protect(string key, bool pVal)
        {
            SetAttribute(key, ValueAttr.Protect, pVal);
        }
        public void set_Set(string key, bool pVal)
        {
            SetAttribute(key, ValueAttr.Set, pVal);
        }
        /// <summary>
        /// Checks the InParam for the Get attributes. Returns a list of these Get attributes
        /// </summary>
        /// <param name="vInKeys">InParam containing the names of keys to check</param>
        /// <returns>List of requested keys currently marked as Get</returns>
        public object get_ChangeInKeys(object vInKeys)
        {
            // Returns null unless the argument is a string[]. Input order is kept, and when
            // nothing matches the result is an empty array rather than null.
            string[] keys = vInKeys as string[];
            if (keys == null)
                return null;

            ArrayList list = new ArrayList();
            for (int i = 0; i < keys.Length; i++)
            {
                if ((GetAttribute(keys[i]) & ValueAttr.Get) == ValueAttr.Get)
                    list.Add(keys[i]);
            }

            return (string[])list.ToArray(typeof(string));
        }
        #endregion

        #region Bulk handling
        /// <summary>
        /// Collects names by flag: with vbGet true, keys that have every bit of attr; with false,
        /// keys that lack at least one. Dictionary and parent keys are considered only if they have
        /// an entry in _oAttr, and they are reported through UnmapKey. Proxy keys are read through
        /// GetAttribute, so a proxy with no flags counts as lacking the bit. Names already
        /// collected are not added again, the list is sorted ordinally, and an empty result is
        /// null.
        /// </summary>
        private string[] AttrKeys(ValueAttr attr, bool vbGet)
        {
            List<string> keys = new List<string>();
            ICollection iKeys = _oDict.Keys;
            foreach (object key in iKeys)
            {
                if (_oAttr.ContainsKey(key)
                    && (((ValueAttr)_oAttr[key] & attr) == attr) == vbGet)
                {
                    keys.Add(UnmapKey(key.ToString()));
                }
            }
            // Parent keys are checked against this adapter's own _oAttr table.
            iKeys = _oDict.Parent.Keys;
            foreach (object key in iKeys)
            {
                if (_oAttr.ContainsKey(key)
                    && (((ValueAttr)_oAttr[key] & attr) == attr) == vbGet)
                {
                    string dKey = UnmapKey(key.ToString());
                    if (!keys.Contains(dKey))
                        keys.Add(dKey);
                }
            }

            Dictionary<string, ParamProxy>.KeyCollection pKeys = _paramProxies.Keys;
            foreach (string key in pKeys)
            {
                if ( (((ValueAttr)(GetAttribute(key)) & attr) == attr) == vbGet
                    && !keys.Contains(key))
                    keys.Add(key);
            }

            if (keys.Count == 0)
                return null;

            keys.Sort(new StrCompare());

            return keys.ToArray();
        }
        /// <summary>
        /// Names currently flagged Change, or null when there are none.
        /// </summary>
        public object ChangeKeys
        {
            get
            {
                return AttrKeys(ValueAttr.Change, true);
            }
        }
        // version so we don't break older callers
        public object get_GetKeys(bool vbGet)
        {
            return AttrKeys(ValueAttr.Get, vbGet);
        }
        public object MarkKeys(bool bMark)
        {
            return AttrKeys(ValueAttr.Mark, bMark);
        }
        /// <summary>
        /// Counts through MarkKeys, so a null result, meaning no matching keys, gives 0.
        /// </summary>
        public int get_MarkCount(bool bMark)
        {
            object keys = MarkKeys(bMark);
            string[] strKeys = keys as string[];
            if (strKeys != null)
                return strKeys.Length;

            return 0;
        }
        public object get_ProtectKeys(bool vbProtect)
        {
            return AttrKeys(ValueAttr.Protect, vbProtect);
        }
        public object get_SetKeys(bool vbSet)
        {
            return AttrKeys(ValueAttr.Set, vbSet);
        }
        /// <summary>
        /// Write-only: applies the value to the Get flag of every name Keys() reports, which leaves
        /// out removed keys; does nothing when Keys() returns null. SetAll and ChangeAll below work
        /// the same way on Set and Change.
        /// </summary>
        public bool GetAll
        {
            set
            {
                object oKeys = Keys();
                string[] keys = oKeys as string[];
                if (keys == null)
                    return;

                for (int i = 0; i < keys.Length; i++)
                {
                    set_Get(keys[i], value);
                }
            }
        }
        public bool SetAll
        {
            set
            {
                object oKeys = Keys();
                string[] keys = oKeys as string[];
                if (keys == null)
                    return;

                for (int i = 0; i < keys.Length; i++)
                {
                    set_Set(keys[i], value);
                }
            }
        }
        public bool ChangeAll
        {
            set
            {
                object oKeys = Keys();
                string[] keys = oKeys as string[];
                if (keys == null)
                    return;

                for (int i = 0; i < keys.Length; i++)
                {
                    // set_Change also clears Remove when value is true, but Keys() has already
                    // left out removed keys.
                    set_Change(keys[i], value);
                }
            }
        }
        #endregion
        #region Removal
        /// <summary>
        /// Logical removal only: the dictionary entry stays, and the Remove flag hides the key
        /// until it is written again.
        /// </summary>
        public void Remove(string key)
        {
            set_Remove(key, true);
        }
        /// <summary>
        /// The only path here that empties the dictionary itself. Flags and array references are
        /// cleared first, and any exception from Clear is swallowed. Proxies and key maps stay
        /// registered.
        /// </summary>
        public void RemoveAll()
        {
            _oAttr.Clear();
            _oArrayRef.Clear();
            try
            {
                _oDict.Clear();
            }
            catch
            { }
        }
        /// <summary>
        /// Applies logical removal to each name AttrKeys returns. These are unmapped names, which
        /// set_Remove translates back through MappedKey when storing the flag.
        /// </summary>
        private void RemoveAttrAll(ValueAttr attr, bool vbAttr)
        {
            string[] keys = AttrKeys(attr, vbAttr);
            if (keys == null)
                return;

            for (int i = 0; i < keys.Length; i++)
            {
                Remove(keys[i]);
            }
        }
        public void RemoveGetAll(bool vbGet)
        {
            RemoveAttrAll(ValueAttr.Get, vbGet);
        }
        public void RemoveMarkAll(bool bMark)
        {
            RemoveAttrAll(ValueAttr.Mark, bMark);
        }
        public void RemoveSetAll(bool vbSet)
        {
            RemoveAttrAll(ValueAttr.Set, vbSet);
        }
        #endregion
        #region Get Actual
        /// <summary>
        /// The entry must be an IListParameter; otherwise parm is null and reading its Value
        /// throws.
        /// </summary>
        private object GetArray(string key)
        {
            IListParameter parm = _oDict[key] as IListParameter;
            ListValue dataObj = parm.Value;
            System.Array val = dataObj.ToArray();
            return val;
        }
        /// <summary>
        /// Treats a double parameter as single precision when its accuracy is exactly a
        /// RelativeAccuracy (subclasses do not match) with at most 6 significant digits. This is
        /// the read-side counterpart of the Relative(6) accuracy that SetFloat and SetFloatArray
        /// assign.
        /// </summary>
        private bool IsFloatParameter(IDoubleParameter parm)
        {
            Keysight.Ccl.Api.UI.Accuracy accuracy = parm.Accuracy;
            if ((accuracy != null) && (accuracy.GetType() == typeof(RelativeAccuracy)))
            {
                if (accuracy.SignificantDigits <= 6)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the declared range fits Int16, such as the -32768..32767 range SetShort gives
        /// new parameters; GetInt then returns a short.
        /// </summary>
        private bool IsShortParameter(IIntParameter parm)
        {
            if ((parm.MinValue >= Int16.MinValue) && (parm.MaxValue <= Int16.MaxValue))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same range test, applied to the array's MinimumValue and MaximumValue.
        /// </summary>
        private bool IsShortParameterArray(IIntParameterArray parm)
        {
            if ((parm.MinimumValue >= Int16.MinValue) && (parm.MaximumValue <= Int16.MaxValue))
                return true;
            return false;
        }
        /// <summary>
        /// Clamps instead of overflowing: 40000 gives 32767 and -40000 gives -32768.
        /// </summary>
        private short ToShort(int value)
        {
            if (value > Int16.MaxValue)
                return Int16.MaxValue;
            if (value < Int16.MinValue)
                return Int16.MinValue;
            return (short)value;
        }
        /// <summary>
        /// Applies ToShort to each element; null stays null.
        /// </summary>
        private short[] ToShortArray(int[] value)
        {
            if (value == null)
                return null;

            short[] v = new short[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                v[i] = ToShort(value[i]);
            }
            return v;
        }

        /// <summary>
        /// The first element alone decides the element type: if it passes IsFloatParameter, the
        /// whole array comes back as float[], otherwise as double[]. A missing, non-double or empty
        /// array gives null.
        /// </summary>
        private object GetDoubleArray(string key)
        {
            IDoubleParameterArray parm = _oDict[key] as IDoubleParameterArray;
            if ((parm == null) || (parm.Size <= 0))
                return null;
            if (IsFloatParameter(parm[0]))
            {
                float[] v = new float[parm.Size];
                for (int i = 0; i < parm.Size; i++)
                {
                    v[i] = (float)parm[i].Value;
                }
                return v;
            }
            else
            {
                double[] v = new double[parm.Size];
                for (int i = 0; i < parm.Size; i++)
                {
                    v[i] = parm[i].Value;
                }
                return v;
            }
        }
        /// <summary>
        /// Always returns int[], even for arrays written with SetShortArray; a missing or empty
        /// array gives null.
        /// </summary>
        private object GetIntArray(string key)
        {
            IIntParameterArray parm = _oDict[key] as IIntParameterArray;
            if ((parm == null) || (parm.Size <= 0))
                return null;
            int[] v = new int[parm.Size];
            for (int i = 0; i < parm.Size; i++)
            {
                v[i] = parm[i].Value;
            }
            return v;
        }
        private object GetBoolArray(string key)
        {
            IBooleanParameterArray parm = _oDict[key] as IBooleanParameterArray;
            if ((parm == null) || (parm.Size <= 0))
                return null;
            bool[] v = new bool[parm.Size];
            for (int i = 0; i < parm.Size; i++)
            {
                v[i] = parm[i].Value;
            }
            return v;
        }
        /// <summary>
        /// The scalar getters resolve the key through GetExistingValue, so mapped keys and
        /// TraceN.item element keys work; a value of another parameter type gives null.
        /// </summary>
        private object GetString(string key)
        {
            IStringParameter parm = GetExistingValue(key) as IStringParameter;
            if (parm == null)
                return null;
            return parm.Value;
        }
        /// <summary>
        /// Example: SetFloat stores 1.5f in a new DoubleParameter with Relative(6) accuracy, so
        /// this returns a boxed float 1.5f; a parameter with any other accuracy returns a boxed
        /// double.
        /// </summary>
        private object GetDouble(string key)
        {
            IDoubleParameter parm = GetExistingValue(key) as IDoubleParameter;
            if (parm == null)
                return null;
            if (IsFloatParameter(parm))
                return (float)parm.Value;
            else
                return parm.Value;
        }
        
        /// <summary>
        /// Returns a boxed short when the range fits Int16 and a boxed int otherwise, so callers
        /// must not cast the result to one fixed type.
        /// </summary>
        private object GetInt(string key)
        {
            IIntParameter parm = GetExistingValue(key) as IIntParameter;
            if (parm == null)
                return null;
            if (IsShortParameter(parm))
                return (short)parm.Value;
            return parm.Value;
        }
        /// <summary>
        /// Returns the enum value converted to int.
        /// </summary>
        private object GetEnum(string key)
        {
            IEnumParameter parm = GetExistingValue(key) as IEnumParameter;
            if (parm == null)
                return null;
            return Convert.ToInt32(parm.Value);
        }
        private object GetBool(string key)
        {
            IBooleanParameter parm = GetExistingValue(key) as IBooleanParameter;
            if (parm == null)
                return null;
            return parm.Value;
        }
        /// <summary>
        /// Resolves a key to a stored object. Key maps are applied but proxies are not, and a
        /// direct dictionary hit is returned as it is. Otherwise a TraceN.item key addresses
        /// element N-1 of the array stored under Trace.item: "Trace2.Span" looks up "Trace.Span"
        /// and returns element 1 if the array has at least two elements. Anything else gives null.
        /// The Remove flag is not checked.
        /// </summary>
        private object GetExistingValue(string key)
        {
            if (_keyMaps.ContainsKey(key))
                key = _keyMaps[key];
            if (_oDict.Contains(key))
                return _oDict[key];
            // support array index
            int inx = -1;
            key = ArrayKey(key, out inx);
            if ((key.Length == 0) || (inx < 0) || (!_oDict.Contains(key)))
                return null;
            object val = _oDict[key] as IParameterArray;
            IParameterArray pArr = val as IParameterArray;
            if ((pArr == null) || (inx >= pArr.Size))
                return null;
            return pArr[inx];
        }
        #endregion
        #region Set Actual
        /// <summary>
        /// Tests the parameter object's own Enabled property, which is separate from the Enable
        /// flag kept in _oAttr.
        /// </summary>
        private bool IsDisabled(IParameter parm)
        {
            if (parm.Enabled == false)
                return true;
            return false;
        }
        /// <summary>
        /// Pattern shared by the scalar setters: reuse the existing parameter or create one with
        /// SaveRecallType 0, skip the write when the value is unchanged and the key is not flagged
        /// Remove, skip it when the parameter is disabled, then store it back and call SetValue. An
        /// existing parameter of another type, such as a double, is left untouched.
        /// </summary>
        private void SetString(string key, string value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null) ;
            if (isNewParm)
            {
                parm = new StringParameter();
                parm.SaveRecallType = (SaveRecallType)0;
            }
            if (parm is IStringParameter)
            {
                // The Remove check forces a write for a logically removed key, so writing the same
                // value again still revives it through SetValue.
                if (!isNewParm && !get_Remove(key) && ((parm as IStringParameter).Value == value))
                    return;
                if (IsDisabled(parm))
                    return;
                (parm as IStringParameter).Value = value;
                _oDict[key] = parm;
                SetValue(key);
            }
        }
        /// <summary>
        /// Falls back to SetInt when the key holds no enum parameter. SetInt calls back here only
        /// when it finds one, so the two cannot call each other endlessly.
        /// </summary>
        private void SetEnum(string key, int value)
        {
            IEnumParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IEnumParameter))
            {
                parm = val as IEnumParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                SetInt(key, value);
                return;
            }
            // int: if same value and not forced, do nothing
            if (!get_Remove(key) && ((int)(parm).Value == value))
                return;
            if (IsDisabled(parm))
                return;

            // value is matched against each member's Order. If the matching member is disabled,
            // nothing is written; if no member matches, Value stays as it was but the parameter is
            // still stored and flagged Change.
            EnumMemberInfo[] members = parm.Members.GetEnumMemberInfo();
            bool bValueEnums = false;
            foreach (EnumMemberInfo member in members)
            {
                if (member.Order == value)
                {
                    bValueEnums = true;
                    // if the enum member is not enabled, nothing can be done.
                    if (!parm.Members[member.EnumValue].Enabled)
                        return;
                }
            }
            if (bValueEnums)
            {
                parm.Value = value;
            }

            _oDict[key] = parm;
            SetValue(key);
            return;
        }
        /// <summary>
        /// Try to obtain exclusive access to the data dictionary. Non-reentrant, and does not protect
        /// the adapter instance, beyond the limited scope of use of the synchronization object.
        /// </summary>
        /// <returns></returns>
        private bool BeginAccess()
        {
            // Waits up to AccessTimeoutMs for the lock on DataObject.SyncRoot and logs an error on
            // timeout; every true result must be paired with EndAccess.
            bool isLocked = Monitor.TryEnter(Keysight.SA.Data.DataObject.SyncRoot, AccessTimeoutMs);
            if (!isLocked)
            {
                TracePrint(TraceLevel.Error, "DataDictionaryAdapter::BeginAccess failed");
            }
            return isLocked;
        }
        /// <summary>
        /// Release exclusive access to the data dictionary. Non-reentrant, and does not protect
        /// the adapter instance, beyond the limited scope of use of the synchronization object.
        /// </summary>
        private void EndAccess()
        {
            // Must only follow a successful BeginAccess on the same thread; otherwise Monitor.Exit
            // throws SynchronizationLockException.
            Monitor.Exit(Keysight.SA.Data.DataObject.SyncRoot);
        }

        /// <summary>
        /// The only setter that holds the shared lock. When BeginAccess times out, the value is not
        /// written and no exception is raised; only the error trace is left.
        /// </summary>
        private void SetDouble(string key, double value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new DoubleParameter();
                parm.SaveRecallType = (SaveRecallType)0;
            }
            if (parm is IDoubleParameter)
            {
                if (BeginAccess())
                {
                    // The finally block releases the lock on every exit, including the early
                    // returns and the rethrow after logging.
                    try
                    {
                        if (!isNewParm && !get_Remove(key) && ((parm as IDoubleParameter).Value == value))
                            return;
                        if (IsDisabled(parm))
                            return;
                        (parm as IDoubleParameter).Value = value;
                        _oDict[key] = parm;
                        SetValue(key);

                        return;
                    }
                    catch (Exception ex)
                    {
                        TracePrint(TraceLevel.Error, "DataDictionaryAdapter::SetDouble failed " + ex.Message + " " + key + " = " + value.ToString());
                        throw;
                    }
                    finally
                    {
                        EndAccess();
                    }
                }
            }
        }
        /// <summary>
        /// New parameters get Relative(6) accuracy, so GetDouble reads them back as float. An
        /// existing parameter keeps its accuracy, so 1.5f written onto a plain double parameter
        /// reads back as double 1.5. Unlike SetDouble, no lock is taken.
        /// </summary>
        private void SetFloat(string key, float value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new DoubleParameter();
                parm.SaveRecallType = (SaveRecallType)0;
                (parm as IDoubleParameter).Accuracy = AccuracyFactory.Relative(6);
            }
            if (parm is IDoubleParameter)
            {
                if (!isNewParm && !get_Remove(key) && ((parm as IDoubleParameter).Value == (double)value))
                    return;
                if (IsDisabled(parm))
                    return;
                (parm as IDoubleParameter).Value = (double)value;
                _oDict[key] = parm;
                SetValue(key);
            }
        }
        /// <summary>
        /// A new key becomes an IntParameter. For an existing parameter its type picks the route:
        /// double goes to SetDouble, enum to SetEnum, and boolean to SetBool, where any nonzero
        /// value counts as true (2 gives true). Integers are written here, and other types are
        /// ignored.
        /// </summary>
        private void SetInt(string key, int value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new IntParameter();
                parm.SaveRecallType = (SaveRecallType)0;
            }

            if (parm is IDoubleParameter)
            {
                SetDouble(key, (double)value);
                return;
            }
            if (parm is IEnumParameter)
            {
                SetEnum(key, value);
                return;
            }
            if (parm is IBooleanParameter)
            {
                bool bValue = true;
                if (value == 0)
                    bValue = false;
                SetBool(key, bValue);
                return;
            }
            if (parm is IIntParameter)
            {
                if (!isNewParm && !get_Remove(key) && ((parm as IIntParameter).Value == value))
                    return;
                if (IsDisabled(parm))
                    return;
                (parm as IIntParameter).Value = value;
                _oDict[key] = parm;
                SetValue(key);
            }
        }
        /// <summary>
        /// Like SetInt, except that a new IntParameter gets the Int16 range, which makes GetInt
        /// return it as a short. An existing int parameter keeps its range.
        /// </summary>
        private void SetShort(string key, short value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new IntParameter();
                parm.SaveRecallType = (SaveRecallType)0;
                (parm as IIntParameter).MinValue = Int16.MinValue;
                (parm as IIntParameter).MaxValue = Int16.MaxValue;
            }

            if (parm is IDoubleParameter)
            {
                SetDouble(key, (double)value);
                return;
            }
            if (parm is IEnumParameter)
            {
                SetEnum(key, value);
                return;
            }
            if (parm is IBooleanParameter)
            {
                bool bValue = true;
                if (value == 0)
                    bValue = false;
                SetBool(key, bValue);
                return;
            }
            if (parm is IIntParameter)
            {
                if (!isNewParm && !get_Remove(key) && ((parm as IIntParameter).Value == value))
                    return;
                if (IsDisabled(parm))
                    return;
                (parm as IIntParameter).Value = (int)value;
                _oDict[key] = parm;
                SetValue(key);
            }
        }
        /// <summary>
        /// Uses 1 or 0 when the existing parameter is numeric or enum, so true written onto an int
        /// parameter stores 1.
        /// </summary>
        private void SetBool(string key, bool value)
        {
            IParameter parm = null;
            object val = GetExistingValue(key);
            if ((val != null) && (val is IParameter))
            {
                parm = val as IParameter;
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new BooleanParameter();
                parm.SaveRecallType = (SaveRecallType)0;
            }

            int intValue = 1;
            if (!value)
                intValue = 0;
            if (parm is IDoubleParameter)
            {
                SetDouble(key, intValue);
                return;
            }
            if (parm is IIntParameter)
            {
                SetInt(key, intValue);
                return;
            }
            if (parm is IEnumParameter)
            {
                SetEnum(key, intValue);
                return;
            }
            if (parm is IBooleanParameter)
            {
                if (!isNewParm && !get_Remove(key) && ((parm as IBooleanParameter).Value == value))
                    return;
                if (IsDisabled(parm))
                    return;
                (parm as IBooleanParameter).Value = value;
                _oDict[key] = parm;
                SetValue(key);
            }
        }
        /// <summary>
        /// The array setters look the key up in the dictionary directly, without key maps or
        /// element syntax; the indexer has already mapped the key. A new array or a change in
        /// length forces the write. Otherwise the elements are compared one by one, and the write
        /// is skipped when all match, unless the key is flagged Remove. value must not be null.
        /// </summary>
        private void SetDoubleArray(string key, double[] value)
        {
            IDoubleParameterArray parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IDoubleParameterArray))
                {
                    parm = val as IDoubleParameterArray;
                }
            }
            bool isNewParm = (parm == null);
            bool bSet = false;
            if (isNewParm)
            {
                parm = new DoubleParameterArray();
                parm.SaveRecallType = (SaveRecallType)0;
                bSet = true;
            }

            // The resize happens before the comparison, so a change in length always rewrites
            // every element.
            if (parm.Size != value.Length)
            {
                parm.Size = value.Length;
                bSet = true;
            }

            if (!bSet && !get_Remove(key))
            {
                for (int i = 0; i < value.Length && !bSet; i++)
                {
                    if (parm[i].Value != value[i])
                        bSet = true;
                }
                if (!bSet)
                    return;
            }

            for (int i = 0; i < value.Length; i++)
            {
                (parm as IDoubleParameterArray)[i].Value = value[i];
            }
            _oDict[key] = parm;
            SetValue(key);
        }
        /// <summary>
        /// Elements are compared against the float widened to double. Elements not already single
        /// precision get Relative(6) accuracy, so GetDoubleArray, which tests only the first
        /// element, returns float[]. Example: writing [1f, 2f] to a new key reads back as float[]
        /// {1, 2}.
        /// </summary>
        private void SetFloatArray(string key, float[] value)
        {
            IDoubleParameterArray parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IDoubleParameterArray))
                {
                    parm = val as IDoubleParameterArray;
                }
            }
            bool isNewParm = (parm == null);
            bool bSet = false;
            if (isNewParm)
            {
                parm = new DoubleParameterArray();
                parm.SaveRecallType = (SaveRecallType)0;
                bSet = true;
            }

            if (parm.Size != value.Length)
            {
                parm.Size = value.Length;
                bSet = true;
            }

            if (!bSet && !get_Remove(key))
            {
                for (int i = 0; i < value.Length && !bSet; i++)
                {
                    if (parm[i].Value != value[i])
                        bSet = true;
                }
                if (!bSet)
                    return;
            }

            for (int i = 0; i < value.Length; i++)
            {
                (parm as IDoubleParameterArray)[i].Value = (double)value[i];
                if (!IsFloatParameter(parm[i]))
                    (parm as IDoubleParameterArray)[i].Accuracy = AccuracyFactory.Relative(6);
            }
            _oDict[key] = parm;
            SetValue(key);
        }
        /// <summary>
        /// Same change detection as SetDoubleArray, for bool elements.
        /// </summary>
        private void SetBoolArray(string key, bool[] value)
        {
            IBooleanParameterArray parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IBooleanParameterArray))
                {
                    parm = val as IBooleanParameterArray;
                }
            }
            bool isNewParm = (parm == null);
            bool bSet = false;
            if (isNewParm)
            {
                parm = new BooleanParameterArray();
                parm.SaveRecallType = (SaveRecallType)0;
                bSet = true;
            }

            if (parm.Size != value.Length)
            {
                parm.Size = value.Length;
                bSet = true;
            }

            if (!bSet && !get_Remove(key))
            {
                for (int i = 0; i < value.Length && !bSet; i++)
                {
                    if (parm[i].Value != value[i])
                        bSet = true;
                }
                if (!bSet)
                    return;
            }

            for (int i = 0; i < value.Length; i++)
            {
                (parm as IBooleanParameterArray)[i].Value = value[i];
            }
            _oDict[key] = parm;
            SetValue(key);
        }
        private void SetIntArray(string key, int[] value)
        {
            IIntParameterArray parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IIntParameterArray))
                {
                    parm = val as IIntParameterArray;
                }
            }
            bool isNewParm = (parm == null);
            bool bSet = false;
            if (isNewParm)
            {
                parm = new IntParameterArray();
                parm.SaveRecallType = (SaveRecallType)0;
                bSet = true;
            }

            if (parm.Size != value.Length)
            {
                parm.Size = value.Length;
                bSet = true;
            }

            if (!bSet && !get_Remove(key))
            {
                for (int i = 0; i < value.Length && !bSet; i++)
                {
                    if (parm[i].Value != value[i])
                        bSet = true;
                }
                if (!bSet)
                    return;
            }

            for (int i = 0; i < value.Length; i++)
            {
                (parm as IIntParameterArray)[i].Value = value[i];
            }
            _oDict[key] = parm;
            SetValue(key);
        }
        /// <summary>
        /// Elements whose range is wider than Int16 are narrowed to it, yet the array still reads
        /// back as int[], because GetIntArray does not narrow.
        /// </summary>
        private void SetShortArray(string key, short[] value)
        {
            IIntParameterArray parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IIntParameterArray))
                {
                    parm = val as IIntParameterArray;
                }
            }
            bool isNewParm = (parm == null);
            bool bSet = false;
            if (isNewParm)
            {
                parm = new IntParameterArray();
                parm.SaveRecallType = (SaveRecallType)0;
                bSet = true;
            }

            if (parm.Size != value.Length)
            {
                parm.Size = value.Length;
                bSet = true;
            }

            if (!bSet && !get_Remove(key))
            {
                for (int i = 0; i < value.Length && !bSet; i++)
                {
                    if (parm[i].Value != value[i])
                        bSet = true;
                }
                if (!bSet)
                    return;
            }

            for (int i = 0; i < value.Length; i++)
            {
                (parm as IIntParameterArray)[i].Value = (int)value[i];
                if (!IsShortParameter(parm[i]))
                {
                    (parm as IIntParameterArray)[i].MinValue = Int16.MinValue;
                    (parm as IIntParameterArray)[i].MaxValue = Int16.MaxValue;
                }
            }
            _oDict[key] = parm;
            SetValue(key);
        }
        /// <summary>
        /// Encodes true as char 1 and false as char 0; BoolFromChars turns any nonzero char back
        /// into true.
        /// </summary>
        private char[] CharFromBools(bool[] values)
        {
            if (values == null)
                return null;

            char[] ret = new char[values.Length];
            for (int i = 0; i < values.Length; i++)
                ret[i] = (char)(values[i] ? 1 : 0);
            return ret;
        }
        private bool[] BoolFromChars(char[] values)
        {
            if (values == null)
                return null;

            bool[] ret = new bool[values.Length];
            for (int i = 0; i < values.Length; i++)
                ret[i] = (values[i] != 0);
            return ret;
        }
        /// <summary>
        /// Wraps each element in UnknownWrapper, so COM interop passes it as IUnknown, and stores
        /// the plain array rather than a parameter. There is no change check, so every call flags
        /// Change.
        /// </summary>
        private void SetUnkArray(string key, object[] value)
        {
            Object[] val = new UnknownWrapper[value.Length];
            for (int i = 0; i < value.Length; i++)
                val[i] = new UnknownWrapper(value[i]);

            _oDict[key] = val;
            SetValue(key);
        }
        /// <summary>
        /// Stored as given, with no change check.
        /// </summary>
        private void SetUnkArray(string key, UnknownWrapper[] value)
        {
            _oDict[key] = value;
            SetValue(key);
        }
        private void SetDispArray(string key, DispatchWrapper[] value)
        {
            _oDict[key] = value;
            SetValue(key);
        }
        /// <summary>
        /// Stores any array as a ListParameter; for bool[] the element type is set to a
        /// BooleanParameter with SaveRecallType 0. Every call rewrites the value and flags Change.
        /// </summary>
        private void SetArray(string key, System.Array value)
        {
            IListParameter parm = null;
            if (_oDict.Contains(key))
            {
                object val = _oDict[key];
                if ((val != null) && (val is IListParameter))
                {
                    parm = val as IListParameter;
                }
            }
            bool isNewParm = (parm == null);
            if (isNewParm)
            {
                parm = new ListParameter();
                parm.SaveRecallType = (SaveRecallType)0;
            }
            ListValue parmValue = new ListValue(value);
            if (value.GetType() == typeof(bool[]))
            {
                parm.ElementType = new BooleanParameter();
                parm.ElementType.SaveRecallType = (SaveRecallType)0;
            }
            parm.Value = parmValue;
            _oDict[key] = parm;
            SetValue(key);
        }
        #endregion
        #region Get/Set Func
        /// <summary>
        /// True for keys known directly, as proxies or as key map sources, unless they are flagged
        /// Remove. Array element keys are not recognised here; GetExistingValue and ArrayKey handle
        /// them.
        /// </summary>
        private bool DoesContain(string key)
        {
            if (((_oDict.Contains(key) || _paramProxies.ContainsKey(key)) || _keyMaps.ContainsKey(key)) && !get_Remove(key))
                return true;
            return false;
        }
        /// <summary>
        /// Splits "TraceN.item" into the base key "Trace.item" and the zero-based index N-1, e.g.
        /// "Trace3.Freq" gives "Trace.Freq" and 2. A key that does not match gives "" with index
        /// -1. "Trace0.x" also gives -1, and so does a number too large for int, because the parse
        /// exception is swallowed.
        /// </summary>
        private string ArrayKey(string key, out int inx)
        {
            inx = -1;
            Match match = Regex.Match(key, @"^(Trace)(\d+)\.(.*)$");
            if (!match.Success)
                return "";

            String name = match.Groups[1].Value;
            String num = match.Groups[2].Value;
            String item = match.Groups[3].Value;
            try
            {
                inx = Int32.Parse(num) - 1;
            }
            catch { }
            return name + "." + item;
        }
        /// <summary>
        /// Route the IState item accessors to the indexer, so COM callers get the same key mapping
        /// and flag handling.
        /// </summary>
        object AgtVsaDataLib.IState.get_Item(string key) { return this[key]; }
        void AgtVsaDataLib.IState.set_Item(string key, object value) { this[key] = value; }
        public object this[string key]
        {
            // A key not known directly is retried as a TraceN.item element key; a key that is
            // neither gives null without touching any flags.
            get
            {
                int inx = -1;
                string nakey = key;
                if (!DoesContain(key))
                {
                    nakey = ArrayKey(key, out inx);
                    if (nakey.Length == 0)
                        return null;
                }
                try
                {
                    // The Get bit is stored under the mapped key, the same key that flag queries
                    // read, so reading a proxied or remapped name is reported under that name.
                    _oAttr[MappedKey(key)] = GetAttribute(key) | ValueAttr.Get;
                    // Proxies take precedence: their value is returned without consulting the
                    // dictionary.
                    if (_paramProxies.ContainsKey(key))
                    {
                        ParamProxy proxy = _paramProxies[key];
                        return proxy.Value;
                    }
                    if (_keyMaps.ContainsKey(key))
                        nakey = _keyMaps[key];
                    // The lookup uses the mapped or array base key (nakey). The array getters
                    // below are passed nakey; the scalar getters are passed the original key and
                    // resolve it again through GetExistingValue.
                    object val = _oDict[nakey];
                    if (val == null)
                        return null;
                    // inx is still -1 when the key was found directly, or when ArrayKey gave -1
                    // (for example "Trace0.x"); then the whole value under nakey is used. An index
                    // past the end throws ArgumentException, whereas GetExistingValue returns null
                    // for it.
                    if (inx >= 0)
                    {
                        IParameterArray pArr = val as IParameterArray;
                        if ((pArr == null) || (inx >= pArr.Size))
                            throw new ArgumentException(String.Format(@"key ""{0}"" not found", key));
                        else
                            val = pArr[inx];
                    }
                    if (val is IParameterArray)
                    {
                        if (val is IDoubleParameterArray)
                            return GetDoubleArray(nakey);
                        if (val is IBooleanParameterArray)
                            return GetBoolArray(nakey);
                        if (val is IIntParameterArray)
                            return GetIntArray(nakey);
                    }
                    else
                    {
                        if (val is IDoubleParameter)
                            return GetDouble(key);
                        if (val is IIntParameter)
                            return GetInt(key);
                        if (val is IBooleanParameter)
                            return GetBool(key);
                        if (val is IEnumParameter)
                            return GetEnum(key);
                        if (val is IStringParameter)
                            return GetString(key);
                    }
                    // This is reached for values of no known parameter type, such as wrappers
                    // stored by the setter. It returns the value looked up above.
                    return val;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    // Set is flagged first, even when the value then turns out to be unchanged or
                    // is not stored. Proxies receive the value directly, and no Change flag is set
                    // for them here.
                    set_Set(key, true);

                    if (_paramProxies.ContainsKey(key))
                    {
                        ParamProxy proxy = _paramProxies[key];
                        proxy.Value = value;
                        return;
                    }
                    if (_keyMaps.ContainsKey(key))
                        key = _keyMaps[key];
                    // A null value is typed as object and reaches the final branch, which stores
                    // an UnknownWrapper around null and flags Change.
                    Type t = (value != null) ? value.GetType() : typeof(object);
                    // Only the listed element types are handled; any other array type, such as
                    // string[], is not stored, and only the Set flag from the first step remains.
                    if (t.IsSubclassOf(typeof(System.Array)))
                    {
                        if (t == typeof(double[]))
                            SetDoubleArray(key, value as double[]);
                        else if (t == typeof(float[]))
                            SetFloatArray(key, value as float[]);
                        else if (t == typeof(int[]))
                            SetIntArray(key, value as int[]);
                        else if (t == typeof(short[]))
                            SetShortArray(key, value as short[]);
                        else if (t == typeof(bool[]))
                            SetBoolArray(key, value as bool[]);
                        else if (t == typeof(DispatchWrapper[]))
                            SetDispArray(key, value as DispatchWrapper[]);
                        else if (t == typeof(UnknownWrapper[]))
                            SetUnkArray(key, value as UnknownWrapper[]);
                        else if (t == typeof(object[]))
                            SetUnkArray(key, value as object[]);
                        return;
                    }
                    // Scalar types go to the typed setters. An IntPtr is narrowed with ToInt32,
                    // which throws OverflowException in a 64-bit process when the value does not
                    // fit in an int.
                    if (t == typeof(string))
                        SetString(key, (string)value);
                    else if (t == typeof(double))
                        SetDouble(key, (double)value);
                    else if (t == typeof(float))
                        SetFloat(key, (float)value);
                    else if (t == typeof(int))
                        SetInt(key, (int)value);
                    else if (t == typeof(short))
                        SetShort(key, (short)value);
                    else if (t == typeof(bool))
                        SetBool(key, (bool)value);
                    else if (t == typeof(IntPtr))
                        SetInt(key, ((IntPtr)value).ToInt32());
                    else
                    {
                        // Any other type is stored wrapped in UnknownWrapper. The write is skipped
                        // when whatever is stored under the key has the same hash code as the new
                        // value.
                        if (
                            (_oDict.Contains(key)
                            && (_oDict[key] != null)
                            && (value != null)
                            && (_oDict[key].GetHashCode() == value.GetHashCode())
                            ))
                            return;

                        _oDict[key] = new UnknownWrapper(value);
                        SetValue(key);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        #endregion
        #region Alternate Get/Set calls
        /// <summary>
        /// Pattern of the get_*Item helpers: when the key exists, read it through the indexer,
        /// which flags Get, and convert the value with en-US formatting; any exception from the
        /// read or the conversion is swallowed. If that yields nothing, the default is returned,
        /// and with DefaultSetOnGet it is first written through the indexer, which flags Set and
        /// Change. So a stored value that is not IConvertible, such as a wrapper, is replaced by
        /// the default.
        /// </summary>
        public string get_StrItem(string key, string defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = this[key] as IConvertible;
                    // Example: a stored double 1.5 gives "1.5" even when the thread culture uses a
                    // decimal comma.
                    if (val != null)
                        return val.ToString(US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        /// <summary>
        /// Turns a bool into the VARIANT_BOOL-style short, -1 for true and 0 for false, before
        /// numeric conversion, so get_DblItem on true returns -1.0. Other values are used as they
        /// are if they are IConvertible, and give null otherwise.
        /// </summary>
        private IConvertible GetNumConvertible(object value)
        {
            if (value != null)
            {
                if (value.GetType() == typeof(bool))
                    value = (bool)value ? (short)-1 : (short)0;
            }
            return value as IConvertible;
        }
        public double get_DblItem(string key, double defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = GetNumConvertible(this[key]);
                    if (val != null)
                        return val.ToDouble(US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;
            return defVal;
        }
        public float get_FltItem(string key, float defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = GetNumConvertible(this[key]);
                    if (val != null)
                        return Convert.ToSingle(val, US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        public int get_LongItem(string key, int defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = GetNumConvertible(this[key]);
                    if (val != null)
                        return val.ToInt32(US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        /// <summary>
        /// ToInt16 throws OverflowException for values outside Int16. That exception is swallowed,
        /// so a stored 40000 yields the default, which is also written back when DefaultSetOnGet is
        /// true.
        /// </summary>
        public short get_ShrtItem(string key, short defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = GetNumConvertible(this[key]);
                    if (val != null)
                        return val.ToInt16(US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        /// <summary>
        /// Uses IConvertible.ToBoolean directly: a nonzero number gives true, a string must be
        /// "True" or "False" ignoring case, and anything else leads to the default.
        /// </summary>
        public bool get_BoolItem(string key, bool defVal)
        {
            if (Exists(key))
            {
                try
                {
                    IConvertible val = this[key] as IConvertible;
                    if (val != null)
                        return val.ToBoolean(US_IFormatProvider());
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        /// <summary>
        /// Only values stored as UnknownWrapper are unwrapped and returned; any other stored value
        /// leads to the default.
        /// </summary>
        public object get_UnkItem(string key, Object defVal)
        {
            if (Exists(key))
            {
                try
                {
                    object val = this[key];
                    if (val != null && val is UnknownWrapper)
                    {
                        return (val as UnknownWrapper).WrappedObject;
                    }
                }
                catch
                { }
            }
            if (_isDefaultSetOnGet)
                this[key] = defVal;

            return defVal;
        }
        /// <summary>
        /// Reads through the indexer, so it flags Get. A null value makes GetType throw, which is
        /// caught and reported as false. Scalar parameters come back as scalars, while array
        /// parameters come back as double[], int[] or similar and give true.
        /// </summary>
        public bool get_IsArray(string key)
        {
            if (!Exists(key))
                return false;
            try
            {
                object val = this[key];
                return val.GetType().IsArray;
            }
            catch
            { }
            return false;
        }
        /// <summary>
        /// Keeps the returned value in _oArrayRef under the caller's key until RemoveAll. Returns
        /// null when the key does not exist or the read throws.
        /// </summary>
        public object get_ItemArrayRef(string key)
        {
            if (!Exists(key))
                return null;
            try
            {
                object val = this[key];
                _oArrayRef[key] = val;
                return val;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// The write flags Change, so set_Change comes after it to let a false vbChg clear that
        /// flag again.
        /// </summary>
        public void SetChgMarkItem(string key, bool vbChg, bool newMark, object newVal)
        {
            this[key] = newVal;
            set_Change(key, vbChg);
            set_Mark(key, newMark);
        }
        /// <summary>
        /// Used to re-mark values in restored states that will not be picked up by the main state
        /// </summary>
        /// <param name="key">The key to change</param>
        /// <param name="newMark">Whether the key is marked or not (for special actions)</param>
        /// <param name="newEnable">Whether the state value is disabled</param>
        /// <param name="newVal">The state value</param>
        public void SetMarkEnableItem(string key, bool newMark, bool newEnable, object newVal)
        {
            // set_Enable changes only the Enable flag in _oAttr; it does not touch the parameter's
            // own Enabled property, which is what blocks writes.
            this[key] = newVal;
            set_Enable(key, newEnable);
            set_Mark(key, newMark);
        }
        public void SetMarkItem(string key, bool newMark, object newVal)
        {
            this[key] = newVal;
            set_Mark(key, newMark);
        }
        /// <summary>
        /// Used when someone needs to know the key attributes as well as the value
        /// The mark and value are retrieved using this function
        /// The ...Mark() are used if the other attributes are needed
        /// </summary>
        /// <param name="key">The key to GetMarkItem of</param>
        /// <param name="pMark">Marked or not, for action handling</param>
        /// <param name="pVal">Desired getting values</param>
        public void GetMarkItem(string key, out bool pMark, out Object pVal)
        {
            // Reading the value flags Get as a side effect.
            pVal = this[key];
            pMark = get_Mark(key);
        }
        /// <summary>
        /// Falls back to GetExistingValue, which also resolves TraceN.item element keys.
        /// GetExistingValue does not check Remove, so a removed key whose stored value is non-null
        /// still reports true.
        /// </summary>
        public bool Exists(string key)
        {
            if (DoesContain(key))
                return true;

            if (GetExistingValue(key) != null)
                return true;
            return false;
        }
        /// <summary>
        /// Enumerates the underlying dictionary only: proxies are not included and removed entries
        /// are not filtered out.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _oDict.GetEnumerator();
        }
        /// <summary>
        /// Builds the caller-facing key list. It takes the dictionary keys with key map targets
        /// replaced by their source names, then the proxy keys, then ParentKeys. Names flagged
        /// Remove are dropped, and the rest are sorted ordinally without removing duplicates; the
        /// result is null when nothing is left. Example: dictionary {"A", "T.span"}, map "Span" to
        /// "T.span" and proxy "P" give {"A", "P", "Span"}.
        /// </summary>
        public object Keys()
        {
            string[] _strKeys = new string[_oDict.Count + _paramProxies.Count + _parentKeys.Count];
            if (_strKeys == null || _strKeys.Length < 1)
                return null;
            _oDict.Keys.CopyTo(_strKeys, 0);

            if (_keyMaps.Count > 0)
            {
                Dictionary<string, string>.KeyCollection keys = _keyMaps.Keys;
                // Only the first _oDict.Count slots hold dictionary keys at this point; each is
                // renamed to the first source key that maps to it.
                for (int i = 0; i < _oDict.Count; i++)
                {
                    string key = _strKeys[i];
                    foreach (string mkey in keys)
                    {
                        if (key == _keyMaps[mkey])
                        {
                            _strKeys[i] = mkey;
                            break;
                        }
                    }
                }
            }
            _paramProxies.Keys.CopyTo(_strKeys, _oDict.Count);
            _parentKeys.CopyTo(_strKeys, _oDict.Count + _paramProxies.Count);

            // Two passes: the first counts the surviving names to size the result, the second
            // copies them.
            int num = 0;
            foreach (string key in _strKeys)
            {
                if (!get_Remove(key))
                    num++;
            }
            if (num < 1)
                return null;

            string[] retKeys = new string[num];
            int indx = 0;
            foreach (string key in _strKeys)
            {
                if (!get_Remove(key))
                    retKeys[indx++] = key;
            }
            Array.Sort(retKeys, new StrCompare());

            return retKeys;
        }

        public System.IntPtr AccessMutex
        {
            get
            {
                return System.IntPtr.Zero;
            }
        }

        public int ID
        {
            get
            {
                return 0;
            }
        }

        public int Changes
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Controls whether the get_*Item helpers store their default when they fall back to it; it
        /// starts out true.
        /// </summary>
        public bool DefaultSetOnGet
        {
            get
            {
                return _isDefaultSetOnGet;
            }
            set
            {
                _isDefaultSetOnGet = value;
            }
        }

        public object MarkItems(bool bMark)
        {
            return null;
        }

        /// <summary>
        /// Only stores the flag; setting the value it already has does nothing.
        /// </summary>
        public bool EnableChanged
        {
            get
            {
                return _isEnableChanged;
            }
            set
            {
                if (_isEnableChanged == value)
                    return;
                _isEnableChanged = value;
            }
        }

        public void Removed(string key)
        {
            return;
        }

        public int GetRefCount()
        {
            return 0;
        }

        /// <summary>
        /// Returns the previous setting, so callers can restore it afterwards.
        /// </summary>
        public bool SetEnableChanged(bool bEnableChanged)
        {
            bool old = EnableChanged;
            EnableChanged = bEnableChanged;
            return old;
        }

        public void CopyTo(AgtVsaDataLib.IState toState)
        {
        }

        public void CopyRemoveTo(AgtVsaDataLib.IState toState)
        {
        }

        public bool SetEnableRemoved(bool bEnableRemoved)
        {
            return false;
        }

        public object Items()
        {
            return null;
        }

        public bool EnableRemoved
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public void CopyMarkTo(bool bMark, AgtVsaDataLib.IState toState)
        {
        }

        public void Changed(string key)
        {
        }

        public AgtVsaDataLib.IState Parent
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Performs the same test as Exists.
        /// </summary>
        public bool IsExistsHere(string key)
        {
            return Exists(key);
        }

        public object StateNotify
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// True only when the indexer returns a non-null value without throwing; otherwise pItem is
        /// null. Like any read through the indexer, it flags Get.
        /// </summary>
        public bool TryGetItem(string key, out object pItem)
        {
            try
            {
                pItem = this[key];
                return pItem != null;
            }
            catch
            {
                pItem = null;
            }
            return false;
        }

        /// <summary>
        /// Index 0 and 1 both give the base key itself; higher indices append a dot, the subkey and
        /// the number. Example: ("Marker", "Band", 3) gives "Marker.Band3", and index 1 gives
        /// "Marker".
        /// </summary>
        private string addSubkey(string base_key, string subkey, int index)
        {
            if (index > 1)
                return base_key + "." + subkey + index.ToString();

            return base_key;
        }

        /// <summary>
        /// Each *_subkey method builds the key with addSubkey and then behaves exactly like its
        /// plain counterpart.
        /// </summary>
        public double get_DblItem_subkey(string key, string sSubKey, int index, double defVal)
        {
            return get_DblItem(addSubkey(key, sSubKey, index), defVal);
        }

        public int get_LongItem_subkey(string key, string sSubKey, int index, int defVal)
        {
            return get_LongItem(addSubkey(key, sSubKey, index), defVal);
        }

        public float get_FltItem_subkey(string key, string sSubKey, int index, float defVal)
        {
            return get_FltItem(addSubkey(key, sSubKey, index), defVal);
        }

        public bool get_Change_subkey(string key, string sSubKey, int index)
        {
            return get_Change(addSubkey(key, sSubKey, index));
        }

        public void set_Item_subkey(string key, string sSubKey, int index, object pVal)
        {
            this[addSubkey(key, sSubKey, index)] = pVal;
        }

        public void GetMarkItem_subkey(string key, string sSubKey, int index, out bool pMark, out Object pVal)
        {
            GetMarkItem(addSubkey(key, sSubKey, index), out pMark, out pVal);
        }

        public short get_ShrtItem_subkey(string key, string sSubKey, int index, short defVal)
        {
            return get_ShrtItem(addSubkey(key, sSubKey, index), defVal);
        }

        public string get_StrItem_subkey(string key, string sSubKey, int index, string defVal)
        {
            return get_StrItem(addSubkey(key, sSubKey, index), defVal);
        }

        public object get_ItemArrayRef_subkey(string key, string sSubKey, int index)
        {
            return get_ItemArrayRef(addSubkey(key, sSubKey, index));
        }

        /// <summary>
        /// Returns the composed key, so callers can address the same entry through the other
        /// methods.
        /// </summary>
        public string get_SubKey(string key, string sSubKey, int index)
        {
            return addSubkey(key, sSubKey, index);
        }

        public bool get_BoolItem_subkey(string key, string sSubKey, int index, bool defVal)
        {
            return get_BoolItem(addSubkey(key, sSubKey, index), defVal);
        }

        public object get_Item_subkey(string key, string sSubKey, int index)
        {
            return this[addSubkey(key, sSubKey, index)];
        }

        public bool TryGetItem_subkey(string key, string sSubKey, int index, out object pItem)
        {
            return TryGetItem(addSubkey(key, sSubKey, index), out pItem);
        }

        public void set_Change_subkey(string key, string sSubKey, int index, bool pVal)
        {
            set_Change(addSubkey(key, sSubKey, index), pVal);
        }

        public object get_UnkItem_subkey(string key, string sSubKey, int index, object defVal)
        {
            return get_UnkItem(addSubkey(key, sSubKey, index), defVal);
        }

        public void SetMarkItem_subkey(string key, string sSubKey, int index, bool newMark, object newVal)
        {
            SetMarkItem(addSubkey(key, sSubKey, index), newMark, newVal);
        }

        /// <summary>
        /// Logical removal, the same as Remove.
        /// </summary>
        public void RemoveSubkey(string base_key, string SubKey, int index)
        {
            Remove(addSubkey(base_key, SubKey, index));
        }

        public void ItemArrayDataSet(string key, short iDataType, int nCount)
        {
        }

        public void UnaccessPointer(string key)
        {
        }
        public long get_AccessPointer(string key)
        {
            return long.MinValue;
        }
        #endregion
        #endregion
    }
}
