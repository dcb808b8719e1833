// Stand-in for the host platform's measurement engines and signal processing: ListSequencerC2KModAccResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerC2KModAccResults
    {
    }
}
