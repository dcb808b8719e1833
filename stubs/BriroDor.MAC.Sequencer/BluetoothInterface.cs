// Stand-in for the host platform's measurement engines and signal processing: BluetoothInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class BluetoothInterface
    {
    }
}
