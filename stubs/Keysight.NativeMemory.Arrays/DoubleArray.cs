// Stand-in for the host platform's native memory: DoubleArray (Keysight.NativeMemory.Arrays),
// an array of doubles in unmanaged memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Keysight.NativeMemory.Arrays
{
    public unsafe class DoubleArray : global::Keysight.SA.Data.NativeArray<double>, IList<double>, IDisposable
    {
        internal readonly NativeBlock<double> Block;
        public DoubleArray() : this(0) { }
        public DoubleArray(int length) { Block = new NativeBlock<double>(length); }
        public int Length => Block.Length;
        public double this[int index] { get => Block[index]; set => Block[index] = value; }
        public double* AsPointer() => Block.Pointer;
        public void Resize(int length) => Block.Resize(length);
        public void CopyTo(double[] destination) => Block.CopyTo(destination, 0);
        public void Dispose() => Block.Free();

        int ICollection<double>.Count => Length;
        bool ICollection<double>.IsReadOnly => false;
        public int IndexOf(double item) { for (int i = 0; i < Length; i++) if (Block[i].Equals(item)) return i; return -1; }
        public bool Contains(double item) => IndexOf(item) >= 0;
        public void CopyTo(double[] array, int arrayIndex) => Block.CopyTo(array, arrayIndex);
        public IEnumerator<double> GetEnumerator() { for (int i = 0; i < Length; i++) yield return Block[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void IList<double>.Insert(int index, double item) => throw new NotSupportedException();
        void IList<double>.RemoveAt(int index) => throw new NotSupportedException();
        void ICollection<double>.Add(double item) => throw new NotSupportedException();
        void ICollection<double>.Clear() => throw new NotSupportedException();
        bool ICollection<double>.Remove(double item) => throw new NotSupportedException();
    }
}
