// Stand-in for the host platform's services: _theMeas (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class _theMeas
    {
        public static object DataDictionary { get; set; }
    }
}
