// Stand-in for the host platform's services: DoubleArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class DoubleArray
    {
    }
}
