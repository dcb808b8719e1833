// Stand-in for the host platform's data model: ListSequencerMeasBitMap (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerMeasBitMap
    {
    }
}
