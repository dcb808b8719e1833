// Stand-in for the host platform's data model: NativeArray and NativeArray<T> (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public static class NativeArray
    {
        public static void CopyTo(object source, object destination, int sourceIndex = 0, int destinationIndex = 0, int length = -1)
        {
            Copy(source, sourceIndex, destination, destinationIndex, length);
        }

        public static void CopyFrom(object destination, object source, int destinationIndex = 0, int sourceIndex = 0, int length = -1, bool checkLength = true)
        {
            Copy(source, sourceIndex, destination, destinationIndex, length);
        }

        private static void Copy(object source, int sourceIndex, object destination, int destinationIndex, int length)
        {
            if (!(source is System.Array s) || !(destination is System.Array d)) return;
            if (length < 0) length = System.Math.Min(s.Length - sourceIndex, d.Length - destinationIndex);
            System.Array.Copy(s, sourceIndex, d, destinationIndex, length);
        }
    }

    public class NativeArray<T>
    {
        public int Length { get; set; }
    }
}
