// Stand-in for the host platform's native memory: SingleArray (Keysight.NativeMemory.Arrays),
// an array of floats in unmanaged memory.
using System;

namespace Keysight.NativeMemory.Arrays
{
    public unsafe class SingleArray : global::Keysight.SA.Data.NativeArray<float>, IDisposable
    {
        internal readonly NativeBlock<float> Block;
        public SingleArray() : this(0) { }
        public SingleArray(int length) { Block = new NativeBlock<float>(length); }
        public int Length => Block.Length;
        public float this[int index] { get => Block[index]; set => Block[index] = value; }
        public float At(int index) => Block[index];
        public float* AsPointer() => Block.Pointer;
        public void Resize(int length) => Block.Resize(length);
        public void Fill(float value) => Block.Fill(value);
        public void Dispose() => Block.Free();
        public void At(int index, float value) => Block[index] = value;
    }
}
