// Stand-in for the host platform's data model: ListSequencerSimulationFileType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerSimulationFileType
    {
        RawData,
    }
}
