// Stand-in for the host platform's data model: ListSequencerBandwidthFilterType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerBandwidthFilterType
    {
        Flattop,
    }
}
