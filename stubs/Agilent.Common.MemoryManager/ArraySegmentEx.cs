// Stand-in for the host platform's services: ArraySegmentEx (Agilent.Common.MemoryManager).
// A resizable segment over an array of T: keeps its values, copies in and out, fills and scans.
using System;

namespace Agilent.Common.MemoryManager
{
    public class ArraySegmentEx<T> : IArraySegmentEx<T>, global::System.Collections.Generic.IEnumerable<T>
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
        public void Fill(T value) { for (int i = 0; i < _length; i++) _data[i] = value; }
        public T[] InnerArray() => _data;
        public T[] ToArray() { var a = new T[_length]; Array.Copy(_data, a, _length); return a; }

        public void CopyTo(T[] dest) => CopyTo(dest, 0);
        public void CopyTo(T[] dest, int destIndex) => Array.Copy(_data, 0, dest, destIndex, _length);
        public void CopyTo(T[] dest, int srcIndex, int destIndex, int count) => Array.Copy(_data, srcIndex, dest, destIndex, count);
        public void CopyTo(ArraySegmentEx<T> dest) => CopyTo(dest, 0);
        public void CopyTo(ArraySegmentEx<T> dest, int destIndex)
        {
            if (dest.Length < destIndex + _length) dest.Resize(destIndex + _length);
            Array.Copy(_data, 0, dest._data, destIndex, _length);
        }
        public void CopyTo(ArraySegmentEx<T> dest, int srcIndex, int destIndex, int count) => CopyTo(dest, srcIndex, destIndex, count, true);
        public void CopyTo(ArraySegmentEx<T> dest, int srcIndex, int destIndex, int count, bool resize)
        {
            if (resize && dest.Length < destIndex + count) dest.Resize(destIndex + count);
            Array.Copy(_data, srcIndex, dest._data, destIndex, count);
        }

        public void CopyTo<TOut>(ArraySegmentEx<TOut> dest) => CopyTo(dest, 0);
        public void CopyTo<TOut>(ArraySegmentEx<TOut> dest, int destIndex) => CopyTo(dest, 0, destIndex, _length);
        public void CopyTo<TOut>(ArraySegmentEx<TOut> dest, int srcIndex, int destIndex, int count)
        {
            if (dest.Length < destIndex + count) dest.Resize(destIndex + count);
            for (int i = 0; i < count; i++) dest[destIndex + i] = (TOut)Convert.ChangeType(_data[srcIndex + i], typeof(TOut));
        }
        public void CopyFrom(T[] src) { Resize(src.Length); Array.Copy(src, _data, src.Length); }
        public void CopyFrom(T[] src, int destIndex) { if (_length < destIndex + src.Length) Resize(destIndex + src.Length); Array.Copy(src, 0, _data, destIndex, src.Length); }
        public void CopyFrom(T[] src, int srcIndex, int destIndex, int count) { if (_length < destIndex + count) Resize(destIndex + count); Array.Copy(src, srcIndex, _data, destIndex, count); }
        public void CopyFrom(double[] src) => CopyFrom(src, 0, 0, src.Length);
        public void CopyFrom(double[] src, int srcIndex, int destIndex, int count)
        {
            if (_length < destIndex + count) Resize(destIndex + count);
            for (int i = 0; i < count; i++) _data[destIndex + i] = (T)Convert.ChangeType(src[srcIndex + i], typeof(T));
        }
        public void CopyFrom(ArraySegmentEx<T> src, int srcIndex, int destIndex, int count) => src.CopyTo(this, srcIndex, destIndex, count, true);
        public void CopyFrom(ArraySegmentEx<T> src, int srcIndex, int destIndex, int count, bool resize) => src.CopyTo(this, srcIndex, destIndex, count, resize);

        double At(int i) => Convert.ToDouble(_data[i]);
        public double GetMaximumOnArraySegment() { double m = double.NegativeInfinity; for (int i = 0; i < _length; i++) m = Math.Max(m, At(i)); return m; }
        public double GetMinimumOnArraySegment() { double m = double.PositiveInfinity; for (int i = 0; i < _length; i++) m = Math.Min(m, At(i)); return m; }
        public double GetAbsMaximumOnArraySegment() { double m = 0; for (int i = 0; i < _length; i++) m = Math.Max(m, Math.Abs(At(i))); return m; }

        // Copies the values into the segment given and returns them as a list value.
        public global::Keysight.SA.Data.SAListValue<T> CopyAndGetSAListValue(ArraySegmentEx<T> copy) { CopyTo(copy, 0, 0, _length, true); copy.Resize(_length); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<T> GetSAListValue() => ListValues.Of(ToArray());
        public global::Keysight.SA.Data.SAListValue<TOut> GetSAListValue<TOut>() => ListValues.Of(ListValues.Convert<T, TOut>(_data, _length));
    }
}
