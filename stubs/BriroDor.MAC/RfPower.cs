// Stand-in for the host platform's measurement engines and signal processing: RfPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RfPower
    {
    }
}
