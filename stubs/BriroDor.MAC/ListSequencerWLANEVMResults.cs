// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWLANEVMResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWLANEVMResults
    {
    }
}
