// Stand-in for the host platform's measurement engines and signal processing: PulseAnalysis (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PulseAnalysis
    {
    }
}
