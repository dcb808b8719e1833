// Stand-in for the host platform's data model: IXYZData (Keysight.SA.Data), a trace's y arrays by time slot.
namespace Keysight.SA.Data
{
    public interface IXYZData
    {
        global::Keysight.NativeMemory.Arrays.DoubleArray FindYArrayFromZIndex(int zIndex);
    }
}
