// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBluetoothEVMResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerBluetoothEVMResults
    {
    }
}
