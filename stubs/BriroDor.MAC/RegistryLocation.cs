// Stand-in for the host platform's measurement engines and signal processing: RegistryLocation (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RegistryLocation
    {
        public static Keysight.SA.Data.SaveRecallType MeasureLocal { get; set; }
    }
}
