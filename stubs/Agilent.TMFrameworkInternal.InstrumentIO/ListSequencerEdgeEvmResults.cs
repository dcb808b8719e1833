// Stand-in for the host platform's services: ListSequencerEdgeEvmResults (Agilent.TMFrameworkInternal.InstrumentIO).
namespace Agilent.TMFrameworkInternal.InstrumentIO
{
    public class ListSequencerEdgeEvmResults
    {
    }
}
