// Part of the stand-in for the host platform's native memory (Keysight.NativeMemory.Arrays):
// a block of unmanaged memory holding Length values of T, zeroed when it grows.
using System;
using System.Runtime.InteropServices;

namespace Keysight.NativeMemory.Arrays
{
    internal sealed unsafe class NativeBlock<T> where T : unmanaged
    {
        IntPtr _ptr;
        int _capacity;
        public int Length { get; private set; }
        public NativeBlock(int length) { Resize(length); }
        public T* Pointer => (T*)_ptr;
        public void Resize(int length)
        {
            if (length < 0) length = 0;
            if (length > _capacity)
            {
                var p = Marshal.AllocHGlobal(length * sizeof(T));
                Clear((T*)p, length);
                if (_ptr != IntPtr.Zero) { Buffer.MemoryCopy((void*)_ptr, (void*)p, length * sizeof(T), Length * sizeof(T)); Marshal.FreeHGlobal(_ptr); }
                _ptr = p; _capacity = length;
            }
            else if (length < Length) Clear(Pointer + length, Length - length);
            Length = length;
        }
        public ref T this[int index]
        {
            get { if ((uint)index >= (uint)Length) throw new IndexOutOfRangeException(); return ref Pointer[index]; }
        }
        static void Clear(T* p, int n) { for (int i = 0; i < n; i++) p[i] = default; }
        public void Fill(T value) { for (int i = 0; i < Length; i++) Pointer[i] = value; }
        public void CopyTo(T[] destination, int index) { for (int i = 0; i < Length; i++) destination[index + i] = Pointer[i]; }
        public void Free() { if (_ptr != IntPtr.Zero) Marshal.FreeHGlobal(_ptr); _ptr = IntPtr.Zero; _capacity = 0; Length = 0; }
        ~NativeBlock() { Free(); }
    }
}
