// Stand-in for the host platform's measurement engines and signal processing: RemoteRfAndBbIQAcqHandler (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RemoteRfAndBbIQAcqHandler
    {
        public static bool _doHWAbort { get; set; }
    }
}
