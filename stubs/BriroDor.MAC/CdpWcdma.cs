// Stand-in for the host platform's measurement engines and signal processing: CdpWcdma (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CdpWcdma
    {
    }
}
