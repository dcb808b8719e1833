// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWLANTxPowerResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWLANTxPowerResults
    {
    }
}
