// Stand-in for the host platform's data model: ListSequencerBasicIQDataResults (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSequencerBasicIQDataResults
    {
    }
}
