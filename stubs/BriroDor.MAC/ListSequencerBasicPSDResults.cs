// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicPSDResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerBasicPSDResults
    {
    }
}
