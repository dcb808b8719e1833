// Stand-in for the host platform's measurement engines and signal processing: RFInputPowerRange (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RFInputPowerRange
    {
    }
}
