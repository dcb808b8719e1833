// Stand-in for the host platform's services: ResourceCatalog (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class ResourceCatalog
    {
        public static object files { get; set; }
    }
}
