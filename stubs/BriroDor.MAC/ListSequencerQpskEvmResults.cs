// Stand-in for the host platform's measurement engines and signal processing: ListSequencerQpskEvmResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerQpskEvmResults
    {
    }
}
