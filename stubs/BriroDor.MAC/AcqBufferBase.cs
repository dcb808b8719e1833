// Stand-in for the host platform's measurement engines and signal processing: AcqBufferBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AcqBufferBase
    {
        public static bool RemoteInSync { get; set; }
    }
}
