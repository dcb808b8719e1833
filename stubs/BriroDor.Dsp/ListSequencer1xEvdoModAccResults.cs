// Stand-in for the host platform's measurement engines and signal processing: ListSequencer1xEvdoModAccResults (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class ListSequencer1xEvdoModAccResults
    {
    }
}
