// Stand-in for the host platform's measurement engines and signal processing: EVMDigitalVideoMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EVMDigitalVideoMac
    {
    }
}
