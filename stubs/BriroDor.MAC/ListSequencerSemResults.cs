// Stand-in for the host platform's measurement engines and signal processing: ListSequencerSemResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerSemResults
    {
    }
}
