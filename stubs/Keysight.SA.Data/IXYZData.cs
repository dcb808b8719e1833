// Stand-in for the host platform's data model: IXYZData (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IXYZData
    {
        public global::Keysight.NativeMemory.Arrays.DoubleArray FindYArrayFromZIndex(int p0) { return default(global::Keysight.NativeMemory.Arrays.DoubleArray); }
    }
}
