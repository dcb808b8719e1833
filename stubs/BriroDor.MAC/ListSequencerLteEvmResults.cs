// Stand-in for the host platform's measurement engines and signal processing: ListSequencerLteEvmResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerLteEvmResults
    {
    }
}
