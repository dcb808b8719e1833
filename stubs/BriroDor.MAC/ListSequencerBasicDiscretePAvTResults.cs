// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicDiscretePAvTResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerBasicDiscretePAvTResults
    {
    }
}
