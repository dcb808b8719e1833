/*
 * Wraps a VSA IState for keyed and typed access, with read-only checks on writes. The state has
 * one of three sources: an object it creates itself, one handed in, or the data vector of a
 * MeasData. When a MeasData is attached, it decides both State and IsReadOnly. The typed Value
 * overloads return the caller's default when no state is available, and array reads hand back
 * clones. The copy methods push this state into another dictionary's state after checking that the
 * destination is writable. Persistence is stored as the inverse of the state's mark flag.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Keysight.SA.Data;
using AgtVsaDataLib;

namespace BriroDor.Measurements.VSA
{
    public partial class StateDictionary
    {
        /// <summary>
        /// When non-null, State is read from its DataVector and IsReadOnly from its own flag,
        /// overriding _state and _isReadOnly.
        /// </summary>
        MeasData _measData;
        private void ThrowIfDisposed()
        {
        }
        internal StateDictionary()
        {
            ThrowIfDisposed();
            // _myState is assigned before State, so the setter sees _state equal to _myState and
            // keeps the new object instead of releasing it.
            using (new ComUtil.Context())
            {
                _myState = new TallalorVsaDataLib.VsaStateClass();
                State = _myState;
                _isReadOnly = false;
            }
        }
        /// <summary>
        /// _isReadOnly keeps its default of false here, but IsReadOnly ignores it while _measData
        /// is set.
        /// </summary>
        internal StateDictionary(MeasData measData) { ThrowIfDisposed(); _measData = measData; }

        internal StateDictionary(AgtVsaDataLib.IState state)
        {
            ThrowIfDisposed();
            // _myState is null on this path, so the setter releases nothing.
            State = state;
            _isReadOnly = false;
        }

        protected AgtVsaDataLib.IState _myState;
        protected AgtVsaDataLib.IState _state; // From Application

        public AgtVsaDataLib.IState State
        {
            // From MeasData.DataVector // For VSTA
            // Dispose does not this since from MeasMark or OpenGraph State 
            get
            {
                ThrowIfDisposed();
                // Without a MeasData, the stored _state is returned, which may be null.
                if (_measData == null)
                    return _state;

                AgtVsaDataLib.IDataVector vector = _measData.DataVector;
                // Instanace of VsaStateClass is returned by Dada.Vecotr type
                AgtVsaDataLib.IState state = vector as AgtVsaDataLib.IState;
                // A data vector that is not also an IState makes the getter return null, and this
                // mismatch is logged to the console.
                if ((vector != null) != (state != null))
                {
                    System.Console.WriteLine("StateDictionary.get_State vector {0}, state {1}", vector != null, state != null);
                }
                return state;
            }
            set
            {
                ThrowIfDisposed();
                _state = value;
                // Releases the self-created COM state once it is replaced by a different one.
                // _myState is then nulled, so later assignments never release it twice.
                if ((_myState != null) && (_state != _myState))
                {
                    ComUtil.ForceReleaseComObject(_myState);
                    _myState = null;
                }
            }
        }

        internal MeasData MeasData
        {
            get { ThrowIfDisposed(); return _measData; }
            set { ThrowIfDisposed(); _measData = value; }
        }

        private bool _isReadOnly;
        private Type _infoType;
        private string _infoDataKey;
        /// <summary>
        /// Only affects dictionaries without a MeasData, because IsReadOnly defers to the MeasData
        /// when one is attached.
        /// </summary>
        public bool SetReadOnly { set { ThrowIfDisposed(); _isReadOnly = value; } }
        public bool IsReadOnly
        {
            get { ThrowIfDisposed(); return (_measData == null) ? _isReadOnly : _measData.IsReadOnly; }
        }
        public void CheckReadOnly()
        {
            ThrowIfDisposed();
            // Every write path goes through here, so callers see NotImplementedException rather
            // than an access error when writing to a read-only state.
            if (IsReadOnly)
                throw new NotImplementedException("IsReadOnly is true");
        }
        public string SubKey(String key, string indexString, int index)
        {
            ThrowIfDisposed();
            return State.get_SubKey(key, indexString, index);
        }

        /// Exists(key) does not exist, No "Index Error"
        /// Remove(key) ok, No "Index Error"
        /// RemoveAll() ok, No "Index Error"
        /// Keys works
        /// set_Item(key, vSetValue) work.
        /// get_Item(key) If key does not exist, "Index Error"
        /// MarkerType            notDefined Hz
        /// MarkerX               2.86302000 Hz
        /// MarkerY               0.00000000
        /// ModeName              String[17]
        /// ModeNameEx            String[0]
        /// set_Mark(key) Index Error
        /// get_Mark(key) "Index Error"
        /// set_LongValue Type Change int -> byte
        /// Object.ReferenceEquals(myState, ystate) = false;

        public bool Exists(String key) { ThrowIfDisposed(); return State.Exists(key); }
        /// <summary>
        /// Remove and RemoveAll refuse read-only states; Exists and reads do not.
        /// </summary>
        public void Remove(string key) { ThrowIfDisposed(); CheckReadOnly(); State.Remove(key); }
        public void RemoveAll() { ThrowIfDisposed(); CheckReadOnly(); State.RemoveAll(); }

        public string[] Keys
        {
            // Returns null if the state's keys are not a string array.
            get { ThrowIfDisposed(); return State.Keys() as string[]; }
        }
        public object this[string key]
        {
            get
            {
                ThrowIfDisposed();
                // Any failure from get_Item, such as a missing key, is rethrown as
                // KeyNotFoundException. An array result is cloned shallowly, so the caller can
                // change its slots without altering the stored array.
                try { 
                    object s = State.get_Item(key);
                    if (s is Array) // must be clone since Array constains ref value.
                        s = (s as Array).Clone();
                    return s;
                }
                catch (Exception) { throw new KeyNotFoundException(); }
            }
            set
            {
                ThrowIfDisposed();
                CheckReadOnly();
                State.set_Item(key, value);
            }
        }

        // The data key kept for one enum type; another type has none.
        private string DataKeyOf(Type enumType)
        {
            // A null key makes IndexedValueAsDouble return NaN.
            return enumType == _infoType ? _infoDataKey : null;
        }

        // index : ChannelSelect.H2
        public double IndexedValueAsDouble(Enum index)
        {
            // The enum's integer value selects an array element, whose text is parsed as a double;
            // index 2 over an array holding 3.5 there returns 3.5. A missing state, missing key,
            // non-array value, parse failure or out-of-range index all give NaN.
            ThrowIfDisposed();
            try
            {
                if (State == null)
                    return double.NaN;
                string key = DataKeyOf(index.GetType());
                if (string.IsNullOrEmpty(key))
                    return double.NaN;
                double val = double.NaN;
                Array arr = State.get_Item(key) as Array;
                if(arr != null && double.TryParse(arr.GetValue(Convert.ToInt32(index)).ToString(), out val))
                {
                    return val;
                }
            }
            catch
            {
            }
            return double.NaN;
        }

        // Compatible with Value(string const&, Enum type, long default) 
        public T Value<T>(string key, T defaultValue)
        {
            ThrowIfDisposed();
            // Only enum types are accepted. The default is converted to int for get_LongItem, and
            // the stored long is converted back to T; non-enum T throws ArgumentException.
            Type type = typeof(T);
            if (!typeof(Enum).IsAssignableFrom(type))
                throw new ArgumentException("Unknown Type in Vsa.StateDictionary.Value<T>");
            if (State == null)
                return defaultValue;
            return (T)Enum.ToObject(typeof(T), State.get_LongItem(key, (int)Convert.ChangeType(defaultValue, typeof(int))));
        }

        // Return value or dafaultValue if IState interface accessible in/out
        // In : StateDictionary from VsaMeasMark
        // Out: StateDictionary from CcabData object vector which is tied MeasMark to IState interface of CcabData object
        public short Value(string key, short defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_ShrtItem(key, defaultValue); }
        /// <summary>
        /// Each overload returns defaultValue when there is no state and otherwise passes it to the
        /// matching typed getter of the state.
        /// </summary>
        public int Value(string key, int defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_LongItem(key, defaultValue); }
        public bool Value(string key, bool defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_BoolItem(key, defaultValue); }
        public float Value(string key, float defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_FltItem(key, defaultValue); }
        public double Value(string key, double defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_DblItem(key, defaultValue); }
        public string Value(string key, string defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_StrItem(key, defaultValue); }
        public object Value(string key, object defaultValue) { ThrowIfDisposed(); return (State == null) ? defaultValue : State.get_UnkItem(key, defaultValue); }

        public Array Value(string key)
        {
            ThrowIfDisposed();
            if (State == null)
                return null;

            // A missing key, null state or non-array value returns null instead of throwing.
            if (!State.Exists(key)) // key does not exists
                return null;

            // impl Clone 
            Array a = State.get_ItemArrayRef(key) as Array;
            if (a == null)
                return null;
            // The array is cloned so the returned copy is not the state's own array reference.
            return a.Clone() as Array;
        }

        public void CopyTo(StateDictionary dst)
        {
            ThrowIfDisposed();
            // A null destination or missing source state skips the copy; a read-only destination
            // throws before anything is written.
            if (dst == null || State == null)
                return;

            dst.CheckReadOnly();

            StateDictionary disp = dst as StateDictionary;
            if (disp == null)
                return;
            AgtVsaDataLib.VsaState v = disp.State as AgtVsaDataLib.VsaState;
            State.CopyTo(v as AgtVsaDataLib.IState);
        }
        public void CopyRemoveTo(StateDictionary dst)
        {
            ThrowIfDisposed();
            if (dst == null || State == null)
                return;
            dst.CheckReadOnly();

            StateDictionary disp = dst as StateDictionary;
            if (disp == null)
                return;
            AgtVsaDataLib.VsaState v = disp.State as AgtVsaDataLib.VsaState;
            // Same guards as CopyTo, but calls the state's CopyRemoveTo.
            State.CopyRemoveTo(v as AgtVsaDataLib.IState);
        }

        public void SetPersistent(string key, bool value)
        {
            ThrowIfDisposed();
            if (State == null) return;
            CheckReadOnly();
            // Persistent is stored as an unset mark: SetPersistent(key, true) clears the mark, and
            // false sets it.
            State.set_Mark(key, !value);
        }
        public bool IsPersistent(string key)
        {
            ThrowIfDisposed();
            // Without a state, every key reports as persistent.
            if (State == null) return true;
            return !State.get_Mark(key);
        }
        public void CopyPersistentTo(bool isPersistent, StateDictionary dst)
        {
            ThrowIfDisposed();
            if (dst == null || State == null)
                return;
            dst.CheckReadOnly();

            StateDictionary disp = dst as StateDictionary;
            if (disp == null)
                return;

            AgtVsaDataLib.VsaState v = disp.State as AgtVsaDataLib.VsaState;
            // The mark value passed is the inverse of isPersistent, matching the inverted storage
            // used by SetPersistent.
            State.CopyMarkTo(!isPersistent, v as AgtVsaDataLib.IState);
        }
    }
}
