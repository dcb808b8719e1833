// Stand-in for the host platform's measurement engines and signal processing: IRFInputPowerRange (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IRFInputPowerRange
    {
    }
}
