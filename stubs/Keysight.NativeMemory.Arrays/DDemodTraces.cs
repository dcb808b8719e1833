// Stand-in for the host platform's services: DDemodTraces (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class DDemodTraces
    {
        public static object MarkerTrace { get; set; }
    }
}
