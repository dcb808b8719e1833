// Stand-in for the host platform's measurement engines and signal processing: MonitorSpectrumIFMode (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MonitorSpectrumIFMode
    {
    }
}
