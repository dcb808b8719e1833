// Stand-in for the host platform's measurement engines and signal processing: TransmitAnalysis (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TransmitAnalysis
    {
    }
}
