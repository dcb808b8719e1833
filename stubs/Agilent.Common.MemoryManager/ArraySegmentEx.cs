// Stand-in for the host platform's services: ArraySegmentEx (Agilent.Common.MemoryManager).
// A resizable segment over an array of T: keeps its values, copies in and out, fills and scans.
// The body lives in ArraySegmentExCore, which Common.MemoryManager.ArraySegmentEx shares; the two
// segment types convert into each other as views of the same values.
using System;

namespace Agilent.Common.MemoryManager
{
    public class ArraySegmentEx<T> : ArraySegmentExCore<T>
    {
        public static explicit operator T[](ArraySegmentEx<T> segment) => segment?.ToArray();
    }

    public abstract class ArraySegmentExCore<T> : IArraySegmentEx<T>, global::System.Collections.Generic.IList<T>
    {
        internal sealed class Store { public T[] Data = new T[0]; public int Length; public int MaxLength; public bool KeepAlive; }
        internal Store _s = new Store();
        public global::System.Collections.Generic.IEnumerator<T> GetEnumerator() { for (int i = 0; i < _s.Length; i++) yield return _s.Data[i]; }
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public int Length { get => _s.Length; set => Resize(value); }
        public int Count => _s.Length;
        public int MaxLength { get => _s.MaxLength; set => _s.MaxLength = value; }
        public int InnerLowerBound => 0;
        public int InnerUpperBound => _s.Length - 1;
        public bool IsAllocated => _s.Data.Length > 0;
        public bool KeepAlive { get => _s.KeepAlive; set => _s.KeepAlive = value; }

        // An element is reached anywhere in the storage the segment holds, also past its length (as in a segment
        // the array manager reserved, which a copy truncated and the caller resizes back).
        public T this[int index]
        {
            get { if ((uint)index >= (uint)_s.Data.Length) throw new IndexOutOfRangeException(); return _s.Data[index]; }
            set { if ((uint)index >= (uint)_s.Data.Length) throw new IndexOutOfRangeException(); _s.Data[index] = value; }
        }

        public void Resize(int length)
        {
            if (length < 0) length = 0;
            if (length > _s.Data.Length) Array.Resize(ref _s.Data, Math.Max(length, MaxLength));
            else if (length < _s.Length) Array.Clear(_s.Data, length, _s.Length - length);
            _s.Length = length;
        }

        /// <summary>
        /// Clear sets the values in use to their default but keeps Length and Count, unlike
        /// List&lt;T&gt;.Clear, which leaves Count at 0.
        /// </summary>
        public void Clear() { Array.Clear(_s.Data, 0, _s.Length); }
        public bool IsReadOnly => false;
        public int IndexOf(T item) { int i = Array.IndexOf(_s.Data, item, 0, _s.Length); return i; }
        public bool Contains(T item) => IndexOf(item) >= 0;
        public void Add(T item) { Resize(_s.Length + 1); _s.Data[_s.Length - 1] = item; }
        public void Insert(int index, T item) { if ((uint)index > (uint)_s.Length) throw new ArgumentOutOfRangeException(nameof(index)); Resize(_s.Length + 1); Array.Copy(_s.Data, index, _s.Data, index + 1, _s.Length - 1 - index); _s.Data[index] = item; }
        public void RemoveAt(int index) { if ((uint)index >= (uint)_s.Length) throw new ArgumentOutOfRangeException(nameof(index)); Array.Copy(_s.Data, index + 1, _s.Data, index, _s.Length - 1 - index); Resize(_s.Length - 1); }
        public bool Remove(T item) { int i = IndexOf(item); if (i < 0) return false; RemoveAt(i); return true; }
        public void Fill(T value) { for (int i = 0; i < _s.Length; i++) _s.Data[i] = value; }
        public T[] InnerArray() => _s.Data;
        public T[] ToArray() { var a = new T[_s.Length]; Array.Copy(_s.Data, a, _s.Length); return a; }

        public void CopyTo(T[] dest) => CopyTo(dest, 0);
        public void CopyTo(T[] dest, int dstIndex) => Array.Copy(_s.Data, 0, dest, dstIndex, _s.Length);
        public void CopyTo(T[] dest, int srcIndex, int dstIndex, int count) => Array.Copy(_s.Data, srcIndex, dest, dstIndex, count);
        public void CopyTo(IArraySegmentEx<T> dest) => CopyTo(dest, 0);
        public void CopyTo(IArraySegmentEx<T> dest, int dstIndex) => CopyTo(dest, 0, dstIndex, _s.Length, false);
        public void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count) => CopyTo(dest, srcIndex, dstIndex, count, false);
        // Grows the destination to take the copy; with truncateTo its length becomes the end of the copy.
        public void CopyTo(IArraySegmentEx<T> dest, int srcIndex, int dstIndex, int count, bool truncateTo)
        {
            if (truncateTo || dest.Length < dstIndex + count) dest.Resize(dstIndex + count);
            Array.Copy(_s.Data, srcIndex, dest.InnerArray(), dstIndex, count);
        }
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest) => CopyTo(dest, 0);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int dstIndex) => CopyTo(dest, 0, dstIndex, _s.Length, false);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count) => CopyTo(dest, srcIndex, dstIndex, count, false);
        public void CopyTo<TOut>(IArraySegmentEx<TOut> dest, int srcIndex, int dstIndex, int count, bool truncateTo)
        {
            if (truncateTo || dest.Length < dstIndex + count) dest.Resize(dstIndex + count);
            var d = dest.InnerArray();
            for (int i = 0; i < count; i++) d[dstIndex + i] = (TOut)Convert.ChangeType(_s.Data[srcIndex + i], typeof(TOut));
        }
        public void CopyFrom(T[] src) { Resize(src.Length); Array.Copy(src, _s.Data, src.Length); }
        public void CopyFrom(T[] src, int destIndex) { if (_s.Length < destIndex + src.Length) Resize(destIndex + src.Length); Array.Copy(src, 0, _s.Data, destIndex, src.Length); }
        public void CopyFrom(T[] src, int srcIndex, int destIndex, int count) => CopyFrom(src, srcIndex, destIndex, count, false);
        public void CopyFrom(T[] src, int srcIndex, int destIndex, int count, bool truncateTo) { if (truncateTo || _s.Length < destIndex + count) Resize(destIndex + count); Array.Copy(src, srcIndex, _s.Data, destIndex, count); }
        public void CopyFrom(double[] src) => CopyFrom(src, 0, 0, src.Length);
        public void CopyFrom(double[] src, int srcIndex, int destIndex, int count)
        {
            if (_s.Length < destIndex + count) Resize(destIndex + count);
            for (int i = 0; i < count; i++) _s.Data[destIndex + i] = (T)Convert.ChangeType(src[srcIndex + i], typeof(T));
        }
        public void CopyFrom(IArraySegmentEx<T> src) => src.CopyTo(this, 0, 0, src.Length, true);
        public void CopyFrom(IArraySegmentEx<T> src, int srcIndex, int destIndex, int count) => src.CopyTo(this, srcIndex, destIndex, count, false);
        public void CopyFrom(IArraySegmentEx<T> src, int srcIndex, int destIndex, int count, bool truncateTo) => src.CopyTo(this, srcIndex, destIndex, count, truncateTo);

        double At(int i) => Convert.ToDouble(_s.Data[i]);
        public double GetMaximumOnArraySegment() { double m = double.NegativeInfinity; for (int i = 0; i < _s.Length; i++) m = Math.Max(m, At(i)); return m; }
        public double GetMinimumOnArraySegment() { double m = double.PositiveInfinity; for (int i = 0; i < _s.Length; i++) m = Math.Min(m, At(i)); return m; }
        public double GetAbsMaximumOnArraySegment() { double m = 0; for (int i = 0; i < _s.Length; i++) m = Math.Max(m, Math.Abs(At(i))); return m; }

        // Copies the values into the segment given and returns them as a list value.
        public global::Keysight.SA.Data.SAListValue<T> CopyAndGetSAListValue(IArraySegmentEx<T> copy) { CopyTo(copy, 0, 0, _s.Length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TOut>(IArraySegmentEx<TOut> copy) { CopyTo(copy, 0, 0, _s.Length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<TOut> CopyAndGetSAListValue<TIn, TOut>(IArraySegmentEx<TOut> copy) { CopyTo(copy, 0, 0, _s.Length, true); return copy.GetSAListValue(); }
        public global::Keysight.SA.Data.SAListValue<T> GetSAListValue() => ListValues.Of(ToArray());
        public global::Keysight.SA.Data.SAListValue<TOut> GetSAListValue<TOut>() => ListValues.Of(ListValues.Convert<T, TOut>(_s.Data, _s.Length));
    }
}
