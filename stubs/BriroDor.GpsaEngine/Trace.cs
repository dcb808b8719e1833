// Stand-in for the host platform's measurement engines and signal processing: Trace (BriroDor.GpsaEngine).
namespace BriroDor.GpsaEngine
{
    public class Trace
    {
        public System.Array ToArray() { return default; }
    }
}
