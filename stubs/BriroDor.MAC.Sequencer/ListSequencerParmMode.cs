// Stand-in for the host platform's measurement engines and signal processing: ListSequencerParmMode (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public enum ListSequencerParmMode
    {
    }
}
