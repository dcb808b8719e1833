// Stand-in for the host platform's physics and hardware layer: ListSequencerAcpResults (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class ListSequencerAcpResults
    {
    }
}
