// Stand-in for the host platform's services: ArraySegmentEx (Agilent.Common.MemoryManager).
// A resizable segment over an array of T: keeps its values, copies in and out, fills and scans.
using System;

namespace Agilent.Common.MemoryManager
{
    public class ArraySegmentEx<T> : IArraySegmentEx<T>, global::System.Collections.Generic.IList<T>
    {
        public global::System.Collections.Generic.IEnumerator<T> GetEnumerator() { for (int i = 0; i < _length; i++) yield return _data[i]; }
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        T[] _data = new T[0];
        int _length;

        public int Length { get => _length; set => Resize(value); }
        public int Count => _length;
        public int MaxLength { get; set; }
        public int InnerLowerBound => 0;
        public int InnerUpperBound => _length - 1;
        public bool IsAllocated => _data.Length > 0;
        public bool KeepAlive { get; set; }

        public T this[int index]
        {
            get { if ((uint)index >= (uint)_length) throw new IndexOutOfRangeException(); return _data[index]; }
            set { if ((uint)index >= (uint)_length) throw new IndexOutOfRangeException(); _data[index] = value; }
        }

        public void Resize(int length)
        {
            if (length < 0) length = 0;
            if (length > _data.Length) Array.Resize(ref _data, Math.Max(length, MaxLength));
            else if (length < _length) Array.Clear(_data, length, _length - length);
            _length = length;
        }

        public void Clear() { Array.Clear(_data, 0, _length); }
        public bool IsReadOnly => false;
        public int IndexOf(T item) { int i = Array.IndexOf(_data, item, 0, _length); return i; }
        public bool Contains(T item) => IndexOf(item) >= 0;
        public void Add(T item) { Resize(_length + 1); _data[_length - 1] = item; }
        public void Insert(int index, T item) { if ((uint)index > (uint)_length) throw new ArgumentOutOfRangeException(nameof(index)); Resize(_length + 1); Array.Copy(_data, index, _data, index + 1, _length - 1 - index); _data[index] = item; }
        public void RemoveAt(int index) { if ((uint)index >= (uint)_length) throw new ArgumentOutOfRangeException(nameof(index)); Array.Copy(_data, index + 1, _data, index, _length - 1 - index); Resize(_length - 1); }
        public bool Remove(T item) { int i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
        public void Fill(T value) { for (int i = 0; i < _length; i++) _data[i] = value; }
        public T[] InnerArray() => _data;
        public T[] ToArray() { var a = new T[_length]; Array.Copy(_data, a, _length); return a; }

        public void CopyTo(T[] dest) => CopyTo(dest, 0);
        public void CopyTo(T[] dest, int dstIndex) => Array.Copy(_data, 0, dest, dstIndex, _length);
        public void CopyTo(T[] dest, int srcIndex, int dstIndex, int count) => Array.Copy(_data, srcIndex, dest, dstIndex, count);
        public void CopyTo(IArraySegmentEx<T> dest) => CopyTo(dest, 0);
        public void CopyTo(IArraySegmentEx<T> dest, int dstIndex) => CopyTo(dest, 0, dstIndex, _length, false);
        public void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count) => CopyTo(dest, srcIndex, dstIndex, count, false);
        // Grows the destination to take the copy; with truncateTo its length becomes the end of the copy.
        public void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count, bool truncateTo)
        {
            if (truncateTo || dest.Length < dstIndex + count) dest.Resize(dstIndex + count);
            Array.Copy(_data, srcIndex, dest.InnerArray(), dstIndex, count);
        }
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest) => CopyTo(dest, 0);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int dstIndex) => CopyTo(dest, 0, dstIndex, _length, false);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count) => CopyTo(dest, srcIndex, dstIndex, count, false);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count, bool truncateTo)
        {
            if (truncateTo || dest.Length < dstIndex + count) dest.Resize(dstIndex + count);
            var d = dest.InnerArray();
            for (int i = 0; i < count; i++) d[dstIndex + i] = (TOut)Convert.ChangeType(_data[srcIndex + i], typeof(TOut));
        }
        public void CopyFrom(T[] src) { Resize(src.Length); Array.Copy(src, _data, src.Length); }
        public void CopyFrom(T[] src, int destIndex) { if (_length < destIndex + src.Length) Resize(destIndex + src.Length); Array.Copy(src, 0, _data, destIndex, src.Length); }
        public void CopyFrom(T[] src, int srcIndex, int destIndex, int count) => CopyFrom(src, srcIndex, destIndex, count, false);
        public void CopyFrom(T[] src, int srcIndex, int destIndex, int count, bool truncateTo) { if (truncateTo || _length < destIndex + count) Resize(destIndex + count); Array.Copy(src, srcIndex, _data, destIndex, count); }
        public void CopyFrom(double[] src) => CopyFrom(src, 0, 0, src.Length);
        public void CopyFrom(double[] src, int srcIndex, int destIndex, int count)
        {
            if (_length < destIndex + count) Resize(destIndex + count);
            for (int i = 0; i < count; i++) _data[destIndex + i] = (T)Convert.ChangeType(src[srcIndex + i], typeof(T));
        }
        public void CopyFrom(IArraySegmentEx<T> src) => src.CopyTo(this, 0, 0, src.Length, true);
        public void CopyFrom(IArraySegmentEx<T> src, int srcIndex, int destIndex, int count) => src.CopyTo(this, srcIndex, destIndex, count, false);
        public void CopyFrom(IArraySegmentEx<T> src, int srcIndex, int destIndex, int count, bool truncateTo) => src.CopyTo(this, srcIndex, destIndex, count, truncateTo);

        double At(int i) => Convert.ToDouble(_data[i]);
        public double GetMaximumOnArraySegment() { double m = double.NegativeInfinity; for (int i = 0; i < _length; i++) m = Math.Max(m, At(i)); return m; }
        public double GetMinimumOnArraySegment() { double m = double.PositiveInfinity; for (int i = 0; i < _length; i++) m = Math.Min(m, At(i)); return m; }
        public double GetAbsMaximumOnArraySegment() { double m = 0; for (int i = 0; i < _length; i++) m = Math.Max(m, Math.Abs(At(i))); return m; }

        // Copies the values into the segment given and returns them as a list value.
        public global::Keysight.SA.Data.SAListValue<T> CopyAndGetSAListValue(IArraySegmentEx<T> copy) { CopyTo(copy, 0, 0, _length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TOut>(IArraySegmentEx<TOut> copy) { CopyTo(copy, 0, 0, _length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TIn, TOut>(IArraySegmentEx<TOut> copy) { CopyTo(copy, 0, 0, _length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<T> GetSAListValue() => ListValues.Of(ToArray());
        public global::Keysight.SA.Data.SAListValue<TOut> GetSAListValue<TOut>() => ListValues.Of(ListValues.Convert<T, TOut>(_data, _length));
        public static explicit operator T[](ArraySegmentEx<T> segment) => segment?.ToArray();
    }
}
