// Stand-in for the host platform's measurement engines and signal processing: BTAcpFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BTAcpFFT
    {
    }
}
