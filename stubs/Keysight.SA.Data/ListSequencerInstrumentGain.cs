// Stand-in for the host platform's data model: ListSequencerInstrumentGain (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerInstrumentGain
    {
    }
}
