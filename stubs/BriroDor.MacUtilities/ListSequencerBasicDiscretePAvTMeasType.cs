// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicDiscretePAvTMeasType (BriroDor.MacUtilities).
namespace BriroDor.MacUtilities
{
    public class ListSequencerBasicDiscretePAvTMeasType
    {
    }
}
