// Stand-in for the host platform's measurement engines and signal processing: SpotFrequency (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class SpotFrequency
    {
    }
}
