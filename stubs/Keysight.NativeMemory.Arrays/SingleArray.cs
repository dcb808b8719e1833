// Stand-in for the host platform's services: SingleArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class SingleArray
    {
    }
}
