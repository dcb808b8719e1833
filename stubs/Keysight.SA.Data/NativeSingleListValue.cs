// Stand-in for the host platform's data model: NativeSingleListValue (Keysight.SA.Data), a list value
// over an array of floats in native memory (or a managed float array). Its own members read the array
// as it is now; as a ListValue it holds the values the array had when it was wrapped.
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;

namespace Keysight.SA.Data
{
    public class NativeSingleListValue : ListValue
    {
        private readonly SingleArray _native;
        private readonly float[] _managed;

        public NativeSingleListValue(object array) : base(Snapshot(array))
        {
            _native = array as SingleArray;
            _managed = array as float[] ?? (_native == null ? new float[0] : null);
        }

        private static float[] Snapshot(object array)
        {
            if (array is float[] f) return f;
            var native = array as SingleArray;
            var copy = new float[native?.Length ?? 0];
            for (int i = 0; i < copy.Length; i++) copy[i] = native[i];
            return copy;
        }

        public new int Length { get { return _native != null ? _native.Length : _managed.Length; } }
        public SingleArray RefArray { get { return _native; } }
        public new float this[int index]
        {
            get { return _native != null ? _native[index] : _managed[index]; }
            set { if (_native != null) _native[index] = value; else _managed[index] = value; }
        }
        public float At(int index) { return this[index]; }

        public bool AlreadyFilled(float value, object layer)
        {
            for (int i = 0; i < Length; i++) if (!this[i].Equals(value)) return false;
            return true;
        }
    }
}
