// Stand-in for the host platform's measurement engines and signal processing: ListPowerStep (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListPowerStep
    {
    }
}
