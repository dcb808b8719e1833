// Stand-in for the host platform's measurement engines and signal processing: ListSequencerWcdmaModAccResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerWcdmaModAccResults
    {
    }
}
