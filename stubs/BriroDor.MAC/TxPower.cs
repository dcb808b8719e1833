// Stand-in for the host platform's measurement engines and signal processing: TxPower (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class TxPower
    {
    }
}
