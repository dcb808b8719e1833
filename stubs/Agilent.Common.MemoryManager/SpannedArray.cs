// Stand-in for the host platform's services: SpannedArray (Agilent.Common.MemoryManager).
// A resizable array of T kept in one span.
using System;

namespace Agilent.Common.MemoryManager
{
    public class SpannedArray<T>
    {
        T[] _data;
        public SpannedArray() : this(0) { }
        public SpannedArray(int length) { _data = new T[Math.Max(0, length)]; }
        public int Length => _data.Length;
        public T this[int index] { get => _data[index]; set => _data[index] = value; }
        public void Resize(int length) => Array.Resize(ref _data, Math.Max(0, length));
        public T[][] ToArray() => new[] { (T[])_data.Clone() };
        public void CopyTo(ArraySegmentEx<T> destination) => destination.CopyFrom(_data);
        public void CopyFrom(T[] source, int sourceIndex, int destIndex, int count, bool resize)
        {
            if (resize && _data.Length < destIndex + count) Resize(destIndex + count);
            Array.Copy(source, sourceIndex, _data, destIndex, count);
        }
    }
}
