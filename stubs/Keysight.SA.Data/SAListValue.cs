// Stand-in for the host platform's data model: SAListValue and SAListValue<T> (Keysight.SA.Data),
// a list value over a typed array (or a stretch of one), with an amplitude unit per element.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAListValue : ListValue
    {
        private readonly System.Array _array;
        public SAListValue() : this(new double[0]) { }
        public SAListValue(System.Array items) : base(items) { _array = items; }
        public SAListValue(double value) : this(new double[] { value }) { }
        public virtual int Length { get { return _array?.Length ?? 0; } }
        public object this[int index] { get { return _array.GetValue(index); } set { _array.SetValue(value, index); } }
        public AntennaAmplitudeUnit[] AmplitudeUnit { get { return _units != null && _units.Length == Length ? _units : (_units = new AntennaAmplitudeUnit[Length]); } }
        private AntennaAmplitudeUnit[] _units;
    }

    public class SAListValue<T> : SAListValue
    {
        private readonly T[] _items;
        private readonly int _offset;
        private readonly int _count;
        public SAListValue() : this(new T[0]) { }
        public SAListValue(T[] items) : base(items ?? new T[0]) { _items = items ?? new T[0]; _count = _items.Length; }
        // Over the filled part of a segment's array, sharing it.
        public SAListValue(global::Agilent.Common.MemoryManager.ArraySegmentEx<T> segment)
            : this(segment?.InnerArray(), segment?.InnerLowerBound ?? 0, segment?.Length ?? 0, null) { }
        public SAListValue(T[] items, int offset, int count, object p3) : this(items, offset, count, p3, null) { }
        // A copy of a float segment's elements, each converted to T.
        public SAListValue(global::Agilent.Common.MemoryManager.IArraySegmentEx<float> segment) : this(ConvertAll(segment)) { }
        private static T[] ConvertAll(global::Agilent.Common.MemoryManager.IArraySegmentEx<float> segment)
        {
            var result = new T[segment == null ? 0 : segment.Length];
            for (int i = 0; i < result.Length; i++) result[i] = (T)System.Convert.ChangeType(segment[i], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            return result;
        }
        public SAListValue(T[] items, int offset, int count, object p3, object p4) : base(items ?? new T[0])
        {
            _items = items ?? new T[0];
            _offset = System.Math.Max(0, System.Math.Min(offset, _items.Length));
            _count = System.Math.Max(0, System.Math.Min(count, _items.Length - _offset));
        }
        public override int Length { get { return _count; } }
        public new T this[int index] { get { return _items[_offset + index]; } set { _items[_offset + index] = value; } }
        public T[] RefArray { get { return _items; } }
        public int RefArrayInnerOffset { get { return _offset; } }
        public string FormatString { get; set; }

        public string GetFormattedValue(System.Type type, int index) { return GetFormattedValue(type, index, 1.0, false); }
        public string GetFormattedValue(System.Type type, int index, double scale) { return GetFormattedValue(type, index, scale, false); }
        public string GetFormattedValue(System.Type type, int index, double scale, bool raw)
        {
            object item = _items[_offset + index];
            if (scale != 1.0 && item is System.IConvertible) item = System.Convert.ToDouble(item) * scale;
            if (type != null && item is System.IConvertible) item = System.Convert.ChangeType(item, type);
            return string.IsNullOrEmpty(FormatString) || raw ? System.Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture) : string.Format(FormatString, item);
        }
        public T[] ToArray() { var result = new T[_count]; System.Array.Copy(_items, _offset, result, 0, _count); return result; }
        public SAListValue(T value) : this(new[] { value }) { }
    }
}
