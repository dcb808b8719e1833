// Stand-in for the host platform's services: ListSequencerBasicPhaseFreqResults (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class ListSequencerBasicPhaseFreqResults
    {
    }
}
