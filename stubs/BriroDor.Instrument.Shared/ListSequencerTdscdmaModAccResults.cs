// Stand-in for the host platform's physics and hardware layer: ListSequencerTdscdmaModAccResults (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class ListSequencerTdscdmaModAccResults
    {
    }
}
