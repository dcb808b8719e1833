// Stand-in for the host platform's data model: SAListValue and SAListValue<T> (Keysight.SA.Data),
// a list value over a typed array.
using Keysight.Ccl.Api.UI;

namespace Keysight.SA.Data
{
    public class SAListValue : ListValue
    {
        private readonly System.Array _array;
        public SAListValue() : this(new double[0]) { }
        public SAListValue(System.Array items) : base(items) { _array = items; }
        public virtual int Length { get { return _array?.Length ?? 0; } }
        public object this[int index] { get { return _array.GetValue(index); } set { _array.SetValue(value, index); } }
    }

    public class SAListValue<T> : SAListValue
    {
        private readonly T[] _items;
        public SAListValue() : this(new T[0]) { }
        public SAListValue(T[] items) : base(items ?? new T[0]) { _items = items ?? new T[0]; }
        public override int Length { get { return _items.Length; } }
        public new T this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        public T[] RefArray { get { return _items; } }
        public int RefArrayInnerOffset { get { return 0; } }
        public string FormatString { get; set; }

        public string GetFormattedValue(System.Type type, int index) { return GetFormattedValue(type, index, 1.0, false); }
        public string GetFormattedValue(System.Type type, int index, double scale) { return GetFormattedValue(type, index, scale, false); }
        public string GetFormattedValue(System.Type type, int index, double scale, bool raw)
        {
            object item = _items[index];
            if (scale != 1.0 && item is System.IConvertible) item = System.Convert.ToDouble(item) * scale;
            if (type != null && item is System.IConvertible) item = System.Convert.ChangeType(item, type);
            return string.IsNullOrEmpty(FormatString) || raw ? System.Convert.ToString(item, System.Globalization.CultureInfo.InvariantCulture) : string.Format(FormatString, item);
        }
        public T[] ToArray() { return (T[])_items.Clone(); }
    }
}
