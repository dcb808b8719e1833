// Stand-in for the host platform's measurement engines and signal processing: StripChart (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class StripChart
    {
    }
}
