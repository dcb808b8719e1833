// Stand-in for the host platform's measurement engines and signal processing: IbemFFT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IbemFFT
    {
    }
}
