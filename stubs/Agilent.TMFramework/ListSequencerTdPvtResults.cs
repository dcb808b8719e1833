// Stand-in for the host platform's services: ListSequencerTdPvtResults (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class ListSequencerTdPvtResults
    {
    }
}
