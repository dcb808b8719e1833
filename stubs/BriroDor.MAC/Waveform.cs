// Stand-in for the host platform's measurement engines and signal processing: Waveform (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Waveform
    {
    }
}
