// Stand-in for the host platform's services: NativeArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class NativeArray
    {
    }
}
