// Stand-in for the host platform's measurement engines and signal processing: ListSequencerPhaseDisconResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerPhaseDisconResults
    {
    }
}
