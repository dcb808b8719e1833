// Stand-in for the host platform's services: MMRXInputMode (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public enum MMRXInputMode
    {
    }
}
