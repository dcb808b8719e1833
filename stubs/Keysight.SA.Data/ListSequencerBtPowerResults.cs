// Stand-in for the host platform's data model: ListSequencerBtPowerResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerBtPowerResults
    {
    }
}
