// Stand-in for the host platform's measurement engines and signal processing: BluetoothEvmInterface (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class BluetoothEvmInterface
    {
    }
}
