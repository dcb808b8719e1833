// Stand-in for the host platform's command (SCPI) and UI layer: ListValue (Keysight.Ccl.Api.UI).
using System;
using System.Collections;
using System.Globalization;

namespace Keysight.Ccl.Api.UI
{
    // The values of a list argument or a list reply, kept in the array they came in (double, float, int, bool, enum, string).
    public class ListValue : IScpiListValue, ICollection
    {
        private readonly Array _values;

        public ListValue(Array values) { _values = values ?? new double[0]; }
        public ListValue(double value) : this(new[] { value }) { }
        public ListValue(float value) : this(new[] { value }) { }
        public ListValue(int value) : this(new[] { value }) { }
        public ListValue(bool value) : this(new[] { value }) { }
        public ListValue(Enum value) : this(((ListValue)value)._values) { }

        public int Length { get { return _values.Length; } }
        public int Count { get { return _values.Length; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return _values; } }
        public Type ElementType { get { return _values.GetType().GetElementType(); } }

        // An element as stored; the caller casts it to the type it expects.
        public dynamic this[int index]
        {
            get { return _values.GetValue(index); }
            set { _values.SetValue(Convert.ChangeType((object)value, ElementType, CultureInfo.InvariantCulture), index); }
        }

        // A copy of the values in the element type they were stored with (double[], int[], bool[], string[] ...).
        public dynamic ToArray() { return _values.Clone(); }

        public T[] ToArray<T>()
        {
            var result = new T[_values.Length];
            CopyTo(result, 0);
            return result;
        }

        public void CopyTo(Array destination, int index)
        {
            Type type = destination.GetType().GetElementType();
            for (int i = 0; i < _values.Length; i++) destination.SetValue(Convert.ChangeType(_values.GetValue(i), type, CultureInfo.InvariantCulture), index + i);
        }

        public IEnumerator GetEnumerator() { return _values.GetEnumerator(); }

        public static implicit operator ListValue(double value) { return new ListValue(value); }
        public static implicit operator ListValue(Enum value)
        {
            if (value == null) return null;
            Array values = Array.CreateInstance(value.GetType(), 1);
            values.SetValue(value, 0);
            return new ListValue(values);
        }
        public static implicit operator double[](ListValue value)
        {
            if (value == null) return null;
            var result = new double[value.Length];
            value.CopyTo(result, 0);
            return result;
        }
        public ListValue(Agilent.Common.MemoryManager.IArraySegmentEx<float> values) : this(values?.ToArray()) { }
        public object SyncRoot { get { return _values; } }
    }
}
