// Stand-in for the host platform's measurement engines and signal processing: WlanIbspFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanIbspFFT
    {
    }
}
