// Stand-in for the host platform's data model: ListSequencerSimulationState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ListSequencerSimulationState
    {
        Off,
    }
}
