// Stand-in for the host platform's measurement engines and signal processing: MacMetaFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacMetaFactory
    {
        public static BriroDor.MAC.MacFactory Create() { return default; }
    }
}
