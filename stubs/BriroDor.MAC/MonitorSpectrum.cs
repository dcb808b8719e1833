// Stand-in for the host platform's measurement engines and signal processing: MonitorSpectrum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MonitorSpectrum
    {
    }
}
