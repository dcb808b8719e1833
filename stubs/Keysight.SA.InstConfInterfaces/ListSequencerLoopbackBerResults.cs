// Stand-in for the host platform's data model: ListSequencerLoopbackBerResults (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class ListSequencerLoopbackBerResults
    {
    }
}
