// Stand-in for the host platform's data model: ListSequencerBasicIQDataMeasType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerBasicIQDataMeasType
    {
        RfEnvelope,
    }
}
