// Stand-in for the host platform's measurement engines and signal processing: DisturbanceAnalyzer (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class DisturbanceAnalyzer
    {
    }
}
