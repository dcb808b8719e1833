// Stand-in for the host platform's measurement engines and signal processing: RemoteRfIQAcqBuffer (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RemoteRfIQAcqBuffer
    {
        public static bool _saveRemoteRawData { get; set; }
    }
}
