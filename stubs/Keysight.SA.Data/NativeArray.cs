// Stand-in for the host platform's data model: NativeArray (Keysight.SA.Data), a resizable array of values.
namespace Keysight.SA.Data
{
    public class NativeArray<T>
    {
        private T[] _items = new T[0];
        public int Length { get { return _items.Length; } set { Resize(value); } }
        public T this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        // Keeps the values that still fit; new places hold default values.
        public virtual void Resize(int length) { System.Array.Resize(ref _items, System.Math.Max(0, length)); }
    }
}
