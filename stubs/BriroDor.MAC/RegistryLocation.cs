// Stand-in for the host platform's measurement engines and signal processing: RegistryLocation (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RegistryLocation
    {
        public static object MeasureLocal { get; set; }
    }
}
