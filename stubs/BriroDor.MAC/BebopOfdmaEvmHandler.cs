// Stand-in for the host platform's measurement engines and signal processing: BebopOfdmaEvmHandler (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BebopOfdmaEvmHandler
    {
        public static int GetSegment(object preambleIndex) { return default; }
    }
}
