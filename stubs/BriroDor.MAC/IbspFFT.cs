// Stand-in for the host platform's measurement engines and signal processing: IbspFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IbspFFT
    {
    }
}
