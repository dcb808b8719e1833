// Stand-in for the host platform's measurement engines and signal processing: ListSweepPowerStep (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSweepPowerStep
    {
    }
}
